using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

class Program
{
    static void Main(string[] args)
    {
        // The using declaration holds the mutex until Main returns, so a second launch sees isNew
        // false and exits.
        using var mutex = new Mutex(true, "SolneRix_SingleInstance", out bool isNew);
        if (!isNew) return;

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        var asm      = Assembly.GetExecutingAssembly();
        // First throws if no embedded resource ends with that name.
        var resource = asm.GetManifestResourceNames().First(n => n.EndsWith("pritelor.ico"));
        using var stream = asm.GetManifestResourceStream(resource)!;
        using var icon   = new Icon(stream);

        var menu = new ContextMenuStrip();
        menu.Items.Add("Open Pritelor.com", null, (_, _) => OpenSite());

        using var tray = new NotifyIcon
        {
            Icon           = icon,
            Text           = "Pritelor – monitoring active",
            ContextMenuStrip = menu,
            Visible        = true
        };

        tray.MouseClick += (_, e) => { if (e.Button == MouseButtons.Left) OpenSite(); };

        // Without a message loop, the tray icon's clicks and menu never fire.
        Application.Run(); // no ApplicationContext — just runs until the process dies
        tray.Visible = false;
    }

    /// <summary>
    /// UseShellExecute must be true for a URL to open in the default browser; .NET defaults it to
    /// false.
    /// </summary>
    static void OpenSite() =>
        Process.Start(new ProcessStartInfo("https://pritelor.com") { UseShellExecute = true });
}
