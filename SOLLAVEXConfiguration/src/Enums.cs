/*
 * Declares the value enums for rules, voicemail, IVR, queues, gateways and registration. Members
 * with explicit numbers keep those numbers whatever order they are listed in, while unnumbered
 * members count up from 0.
 */
namespace SOLLAVEX.Configuration
{
	/// <summary>
	/// Numbering starts at 1, so default(RuleCallTypeType), which is 0, matches no named member.
	/// </summary>
	public enum RuleCallTypeType
	{
		AllCalls = 1,
		InternalCallsOnly = 2,
		ExternalCallsOnly = 3,
	}

	public enum FaxBehaviorType
	{
		None = 0,
		AllCalls = 1,
	}

	public enum RuleConditionType
	{
		NoAnswer = 1,
		PhoneBusy = 2,
		PhoneNotRegistered = 3,
		ForwardAll = 4,
		BasedOnCallerID = 5,
		BasedOnDID = 6,
	}

	public enum RuleHoursType
	{
		AllHours = 1,
		OfficeHours = 2,
		OutOfOfficeHours = 3,
		SpecificHours = 4,
		SpecificHoursExcludingHolidays = 5,
		OutOfSpecificHours = 6,
		OutOfSpecificHoursIncludingHolidays = 7,
	}

	public enum PromptSetType
	{
		System = 1,
		Custom = 2,
	}

	public enum MatchingStrategyType
	{
		MatchAllFields = 0,
		MatchAnyFields = 1,
	}

	public enum VMEmailOptionsType
	{
		None = 0,
		Notification = 1,
		Attachment = 2,
		AttachmentAndDelete = 3,
	}

	public enum VMPlayMsgDateTimeType
	{
		None = 0,
		Play12Hr = 1,
		Play24Hr = 2,
	}

	public enum IVRForwardType
	{
		EndCall = 0,
		Extension = 1,
		RingGroup = 2,
		Queue = 3,
		IVR = 4,
		VoiceMail = 5,
		CallByName = 6,
		RepeatPrompt = 7
	}

	public enum QueueStatusType
	{
		LoggedOut = 0,
		LoggedIn = 1,
	}

	/// <summary>
	/// InOutCalls = 3 equals IncomingCalls | OutgoingCalls (1 | 2), although no Flags attribute is
	/// declared.
	/// </summary>
	public enum RequireRegistrationForType
	{
		Nothing = 0,
		IncomingCalls = 1,
		OutgoingCalls = 2,
		InOutCalls = 3,
	}

	public enum IPInRegistrationContactType
	{
		External = 1,
		Internal = 2,
		Both = 3,
		Specified = 4,
	}

	public enum ParameterType
	{
		String = 0,
		Int32 = 1
	}

	/// <summary>
	/// Has the same names and values as ParameterType, but the two are distinct types and need a
	/// cast to convert between them.
	/// </summary>
	public enum PropertyType
	{
		String = 0,
		Int32 = 1
	}

	public enum UserStatusType
	{
		Available = 0,
		Away = 1
	}

	public enum GatewayType
	{
		/// <summary>
		/// Unknown = 0 is the value an uninitialised GatewayType field holds.
		/// </summary>
		Unknown          = 0,
		Analog           = 1,
		Provider         = 2,
		BridgeMaster     = 3,
		BridgeSlave      = 4,
		BridgeSlaveOverTunnel = 5,
        BRI              = 6,
        T1               = 7,
        E1               = 8
    }

	public enum DirectionType
	{
		None     = 0,
		Inbound  = 1,
		Outbound = 2,
		Both     = 3
	}

	/// <summary>
	/// How a gateway parameter value is linked to a parameter (Wgwpar2parvalue.linktype).
	/// </summary>
	internal enum ParameterValueLinkType
	{
		/// <summary>
		/// These members are unnumbered, so Outbound = 0, Inbound = 1 and SourceID = 2; inserting a
		/// member before SourceID shifts its value.
		/// </summary>
		Outbound,
		Inbound,
		SourceID
	}
}
