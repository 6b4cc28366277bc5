namespace QMgrPlugIn
{
    /// <summary>
    /// Container to hold two values
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="U"></typeparam>
    public class Pair<T, U>
    {
        #region Fields
        /// <summary>
        /// Both values are set only in the constructor and exposed read-only. The pair cannot
        /// change, though the objects it refers to can.
        /// </summary>
        T _first;
        U _second;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes an instance of the Pair class.
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        public Pair(T first, U second)
        {
            _first = first;
            _second = second;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// First value
        /// </summary>
        public T First
        {
            get { return _first; }
        }

        /// <summary>
        /// Second value
        /// </summary>
        public U Second
        {
            get { return _second; }
        }
        #endregion

    }
}
