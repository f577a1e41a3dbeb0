// Stand-in for the system's own installer setup_32.exe, which is not here. stubs/serve builds it with mcs into
// the folder it serves; it only says what it is.
class Setup
{
    static void Main()
    {
        System.Console.WriteLine("setup_32.exe: stand-in for the system's installer; nothing is installed.");
    }
}
