/*
 * Collects process, cursor, screen and form-placement helpers, program launching, version reading
 * and culture setup behind one lazily created instance. The placement helpers build on each other:
 * SetFormLocation asks GetMouseScreen for a screen, and GetMouseScreen uses GetMousePoint, so a
 * form is placed on the monitor under the cursor.
 */
namespace Retail.Util
{
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.IO;

public class SystemUtil
{
    public static SystemUtil Instance
    {
        get
        {
            if (SystemUtil.m_SystemUtil == null)
                SystemUtil.m_SystemUtil = new SystemUtil();
            return SystemUtil.m_SystemUtil;
        }
    }
    /// <summary>
    /// Returns a new random GUID string on every read.
    /// </summary>
    public string NewGuid { get { return Guid.NewGuid().ToString(); } }
    private static SystemUtil m_SystemUtil = null;
    private SystemUtil() { }
    /// <summary>
    /// True while fewer than count processes with that name are running. With the default 2, a
    /// program checking its own name sees 1 when it runs alone and 2 once a second copy starts.
    /// procName is the process name without ".exe".
    /// </summary>
    public bool CheckProcess(string procName, int count = 2)
    {
        try
        {
            return this.CheckProcessCount(procName) < count;
        }
        catch 
        {
            throw; 
        }
    }
    public int CheckProcessCount(string procName)
    {
        try
        {
            return Process.GetProcessesByName(procName).Length;
        }
        catch 
        {
            throw; 
        }
    }
    public Point GetMousePoint()
    {
        try
        {
            Point pt = new Point(0, 0);
            // pt starts at the origin and is filled in by the cursor-position call.
            WinAPI.GetCursorPos(ref pt);

            return pt;
        }
        catch 
        {
            throw; 
        }
    }
    public Screen GetMouseScreen()
    {
        try
        {
            return Screen.FromPoint(this.GetMousePoint());
        }
        catch 
        {
            throw; 
        }
    }
    /// <summary>
    /// Returns the top-left corner of the control's window rectangle in screen coordinates. Reading
    /// Handle creates the window handle if it does not exist yet.
    /// </summary>
    public Point GetControlScreenLocation(Control control)
    {
        try
        {
            WinAPI.GetWindowRect(control.Handle, out WinAPI.RECT rc);
            return new Point(rc.X, rc.Y);
        }
        catch 
        {
            throw; 
        }
    }
    /// <summary>
    /// A manual start position keeps Windows from moving the form when it is shown. TopRight
    /// stretches the form to the working-area height and puts its right edge on the screen's right
    /// edge: with X 0, width 1920 and a form 400 wide, Left is 1520. MiddleCenter centres the form,
    /// for example (1920 - 400) / 2 = 760. Other values leave the form unchanged.
    /// </summary>
    public void SetFormLocation(Form form, E_Location location)
    {
        try
        {
            Screen screen = this.GetMouseScreen();
            switch (location)
            {
                case E_Location.TopRight:
                    form.StartPosition = FormStartPosition.Manual;
                    form.Height = screen.WorkingArea.Height;
                    form.Top = screen.WorkingArea.Y;
                    form.Left = (screen.WorkingArea.X + screen.WorkingArea.Width) - form.Width;
                    break;
                case E_Location.MiddleCenter:
                    form.StartPosition = FormStartPosition.Manual;
                    form.Left = screen.WorkingArea.X + (screen.WorkingArea.Width - form.Width) / 2;
                    form.Top = screen.WorkingArea.Y + (screen.WorkingArea.Height - form.Height) / 2;
                    break;
            }
        }
        catch 
        {
            throw; 
        }
    }
    public void ExcuteProcess(string programname, string arguments)
    {
        try
        {
            // Disposing the Process only releases this handle object; the started program keeps
            // running and is not waited for.
            using (Process process = new Process())
            {
                process.EnableRaisingEvents = false;
                process.StartInfo.FileName = programname;
                process.StartInfo.Arguments = arguments;
                process.Start();
            }
        }
        catch 
        {
            throw;
        }
    }
    public void ExcuteRunasProcess(string programname, string arguments)
    {
        try
        {
            using (Process process = new Process())
            {
                ProcessStartInfo startinfo = new ProcessStartInfo();
                startinfo.Arguments = arguments;
                startinfo.FileName = programname;
                // The runas verb is set only when the OS major version is 6 or higher; older
                // systems start the program without a verb.
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    startinfo.Verb = "runas";
                }
                process.StartInfo = startinfo;
                process.Start();
            }
        }
        catch 
        {
            throw;
        }
    }
    /// <summary>
    /// For int, the dots are removed from the product version and the remaining digits converted,
    /// so parts 1, 2 and 3 give 123. For string, the version text is returned unchanged. Any other
    /// T throws NotSupportedException.
    /// </summary>
    public T GetPOPsVersion<T>()
    {
        string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Retail.Main.BackOffice.exe");
        if (typeof(T) == typeof(int))
        {
            return (T)Convert.ChangeType(FileVersionInfo.GetVersionInfo(path).ProductVersion.Replace(".", ""), typeof(T));
        }
        else if (typeof(T) == typeof(string))
        {
            return (T)Convert.ChangeType(FileVersionInfo.GetVersionInfo(path).ProductVersion, typeof(T));
        }
        throw new NotSupportedException("Not supported");
    }
    /// <summary>
    /// Sets the default culture and UI culture for threads that have not set their own; an unknown
    /// culture name throws CultureNotFoundException.
    /// </summary>
    public void SetDomainCulture(string culture)
    {
        CultureInfo customCulture = new CultureInfo(culture);
        CultureInfo.DefaultThreadCurrentCulture = customCulture;
        CultureInfo.DefaultThreadCurrentUICulture = customCulture;
    }
    /// <summary>
    /// SetFormLocation acts only on TopRight and MiddleCenter; the other members leave the form
    /// where it is.
    /// </summary>
    [Serializable]
    public enum E_Location
    {
        None,
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
}
