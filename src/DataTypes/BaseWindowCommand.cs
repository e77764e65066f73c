/*
 * Declares a command container with two static strings shared by every instance, initially null.
 */
namespace ScenarioBuilder.DataTypes
{
    class BaseWindowCommand : CommandContainer
    {
        static public string s_lastClassname = null;
        static public string s_lastWindowsname = null;

        public BaseWindowCommand()
            : base()
        {
        }
    }
}
