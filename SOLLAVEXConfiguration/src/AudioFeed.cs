using SOLLAVEX.Configuration.Exceptions;
using SOLLAVEX.Configuration.Interop;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;
using System;
using System.Linq;


namespace SOLLAVEX.Configuration
{

  /// <summary>
  /// This class allows to set the parameters of the audio feed.
  /// </summary>
  public class AudioFeed : IDisposable
  {
    /// <summary>
    /// Internal, so callers get instances only from CreateAudioFeed or GetAllAudioFeeds.
    /// </summary>
    internal AudioFeed(Waudiofeed myObj) { _myObj = myObj; } private Waudiofeed _myObj;
    public bool Refresh() { return _myObj.refresh(); }
    /// <summary>
    /// Save changes to this configuration item into the database.
    /// </summary>
    public void Save() { using (WBatchUpdater.WBatchResult result = WBatchUpdater.SaveBatch(this, _myObj)) { result.ReloadFromBatch(_myObj); } }
    /// <summary>
    /// Delete this item from the configuration.
    /// </summary>
    public void Delete() { using (WBatchUpdater.WBatchResult result = WBatchUpdater.DeleteBatch(this, _myObj)) { } }
    /// <summary>
    /// The hash is the stored item's ID, so separate wrappers around the same item hash alike.
    /// </summary>
    public override int GetHashCode() { return _myObj.ID; }
    /// <summary>
    /// Equals goes through ==, so both always give the same answer; a non-AudioFeed argument
    /// arrives here as null.
    /// </summary>
    public bool Equals(AudioFeed o) { return this == o; }
    public override bool Equals(object o) { return Equals(o as AudioFeed); }
    public static bool operator ==(AudioFeed x, AudioFeed y) { return Utility.HashEquals(x, y); }
    public static bool operator !=(AudioFeed x, AudioFeed y) { return !(x == y); }
    /// <summary>
    /// Dispose is explicit, so it is reached only through IDisposable, for example a using block.
    /// Afterwards every other member throws NullReferenceException. A second call does nothing.
    /// </summary>
    void IDisposable.Dispose() { _myObj?.Dispose(); _myObj = null; }
    /// <summary>
    /// Create an empty Audio feed item.
    /// </summary>
    public static AudioFeed CreateAudioFeed() { return new AudioFeed(new Waudiofeed((ParamListHolder)null)); }
    /// <summary>
    /// Each call wraps every stored item in a new wrapper. Compare results with == or Equals, not
    /// by reference.
    /// </summary>
    public static AudioFeed[] GetAllAudioFeeds() { return WbaseT<Waudiofeed>.All.Select(x => new AudioFeed(x)).ToArray(); }
    /// <summary>
    /// Controls the automatic gain for the audio feed. When it's enabled, the system will
    /// automatically increase the audio levels and can adjust them on the fly, independently
    /// of your equipment.
    /// </summary>
    public bool AutoGain { get { return _myObj.autogain != 0; } set { _myObj.autogain = value ? 1 : 0; } }
    /// <summary>
    /// Sets the maximum volume for the audio feed. Please see the administration
    /// guide for more information.
    /// </summary>
    public int MaxVolume { get { return _myObj.maxvolume; } set { if (value < 0 || value > 100) throw new PropertyFormatException("Value should be in the range [0,100]"); _myObj.maxvolume = value; } }
    /// <summary>
    /// Normally when a caller or agent is placed on hold, this is implemented by
    /// pausing the corresponding audio feed. If this flag is ON, you enforce this audio
    /// feed to play even when there's nobody on hold in this feed.
    /// </summary>
    public bool NoPauseIfEmpty { get { return _myObj.nonstop != 0; } set { _myObj.nonstop = value ? 1 : 0; } }
    /// <summary>
    /// These numbers are cast to and from the stored feedtype integer and must not change. A stored
    /// value outside this list comes back as an unnamed enum value without error.
    /// </summary>
    public enum AudioFeedType
    {
      DefaultFeed=0,
      LineInFeed=1,
      FolderRandomFeed=2,
      FolderSortedFeed=3
    }
    /// <summary>
    /// Sets the type of audio feed. Please see the administration guide for more
    /// information.
    /// </summary>
    public AudioFeedType Type { get { return (AudioFeedType)_myObj.feedtype; } set { _myObj.feedtype = (int)value; } }
    /// <summary>
    /// Sets the name of an audio source for this feed. This should be either a wave
    /// audio device or a folder on a disk containing some audio files.
    /// </summary>
    public string Source { get { return _myObj.thename; } set { _myObj.thename = value; } }
    /// <summary>
    /// Sets the maximum pause between announcements. Please see the administration guide for more information.
    /// </summary>
    public int MaxAnnouncementPause { get { return _myObj.maxannouncementpause; } set { _myObj.maxannouncementpause = value; } }
    /// <summary>
    /// Sets the minimum pause between announcements. Please see the administration guide for more information.
    /// </summary>
    public int MinAnnouncementPause { get { return _myObj.minannouncementpause; } set { _myObj.minannouncementpause = value; } }
    /// <summary>
    /// Turns On/Off announcements. Please see the administration guide for more information.
    /// </summary>
    public bool PlayAnnouncements { get { return _myObj.playannouncements != 0; } set { _myObj.playannouncements = value ? 1 : 0; } }
    /// <summary>
    /// Sets the name of the audio feed. This is used to tell between dynamic and
    /// static audio feeds, when the dynamic feed path is not set.
    /// </summary>
    public string Name { get { return _myObj.pipename; } set { _myObj.pipename = value; } }
  }
}
