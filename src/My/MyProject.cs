/*
 * Gives the project one shared MyComputer, a Visual Basic Computer object, reached through
 * MyProject.Computer.
 */
namespace WindowsApp1.My
{
    internal static class MyProject
    {
        private static readonly MyComputer m_Computer = new MyComputer();

        internal static MyComputer Computer
        {
            get { return m_Computer; }
        }
    }

    internal partial class MyComputer : Microsoft.VisualBasic.Devices.Computer
    {
    }
}
