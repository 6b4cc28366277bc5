/*
 * Contract for a log output that writes lines, closes and can be idled.
 */
namespace Logging
{
    public interface LogChannel
    {
        void WriteLine(string s);
        void Close();
        void Idle();
    }
}
