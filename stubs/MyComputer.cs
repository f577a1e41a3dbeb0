// Stand-in for the Visual Basic runtime's download progress dialog, compiled only off Windows.
// Mono's Visual Basic runtime throws NullReferenceException when Network.DownloadFile is asked to show its
// progress dialog (showUI true): its MyProgressDialog never builds its controls. This Network downloads with the
// runtime's own DownloadFile, with showUI false and everything else as given.
namespace WindowsApp1.My
{
    internal partial class MyComputer
    {
        private readonly MyNetwork m_Network = new MyNetwork();

        public new MyNetwork Network
        {
            get { return m_Network; }
        }
    }

    internal class MyNetwork : Microsoft.VisualBasic.Devices.Network
    {
        public new void DownloadFile(string address, string destinationFileName, string userName, string password, bool showUI, int connectionTimeout, bool overwrite)
        {
            base.DownloadFile(address, destinationFileName, userName, password, false, connectionTimeout, overwrite);
        }
    }
}
