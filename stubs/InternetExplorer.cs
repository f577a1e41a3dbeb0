// Stand-in for Internet Explorer's automation object ("InternetExplorer.Application"), compiled only off Windows.
// There is no COM here: Interaction.CreateObject makes this class by its ProgId. Navigate prints the address it
// was sent to, so a run shows where the browser went; no page is opened.
using System;
using System.Runtime.InteropServices;

namespace WindowsApp1.Stubs
{
    [ProgId("InternetExplorer.Application")]
    public class InternetExplorer
    {
        public bool Visible { get; set; }

        public void Navigate(string url)
        {
            Console.WriteLine("InternetExplorer: " + url);
        }
    }
}
