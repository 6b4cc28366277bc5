/*
 * Pairs an SvrClass with an SvrLevel; both are set only by the constructor.
 */
namespace Logging {

    public struct SeverityLevel {
	    public SeverityLevel( SvrClass c, SvrLevel l)
	    {
		    cls_=c; lvl_=l;
	    }
	    public SvrClass Class { get { return cls_; } }
	    public SvrLevel Level { get { return lvl_; } }

	    private SvrClass cls_;
        private SvrLevel lvl_;
    }

}
