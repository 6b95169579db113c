// Typical WinForms bootstrapper

namespace QSOMemoryBook;

internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        Application.EnableVisualStyles();
        // This must run before any window is created, which is why Main calls Initialize first.
        Application.SetCompatibleTextRenderingDefault(false);
    }
}
