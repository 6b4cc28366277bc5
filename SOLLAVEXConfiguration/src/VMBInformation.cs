/*
 * Holds a total count and a new count as a read-only value pair.
 */
namespace SOLLAVEX.Configuration
{
    public struct VMBInformation
    {
        private int nTotal;
        private int nNew;

        public VMBInformation(int _total, int _new)
        {
            this.nTotal = _total;
            this.nNew = _new;
        }

        /// <summary>
        /// Shows new over the rest: Total 10 and New 3 gives "3/7".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}/{1}", New, Total - New);
        }

        public int New => nNew;

        public int Total => nTotal;
    }
}
