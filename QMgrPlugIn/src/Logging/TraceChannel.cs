/*
 * LogChannel that discards every line and does nothing on Close or Idle.
 */
namespace Logging
{
    public class TraceChannel : LogChannel
    {
        public void WriteLine(string s)
        {
        }
        public void Close()
        {
        }
        public void Idle()
        {
        }
    }
}
