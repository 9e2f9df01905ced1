/*
 * NUnit tests for frm_login that run each case in a new empty temp folder set as the working
 * directory, with the static connection string reset to a local database. Verify clicks the
 * register button and captures any message box that opens.
 */
using NUnit.Framework;
using RobbenRechner;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

public class LoginTests
{
    const string LOCAL_DB = "server=127.0.0.1;username=robbenrechner;password=robbenrechner;database=robbenrechner";
    string previous_dir;

    [SetUp]
    public void FreshFolder()
    {
        previous_dir = Directory.GetCurrentDirectory();
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        Directory.SetCurrentDirectory(dir);
        // This is reset before every test because the field is static and
        // UnreachableDatabaseIsReported overwrites it.
        frm_login.CONNECTION_STRING = LOCAL_DB;
    }

    [TearDown]
    public void BackToFolder()
    {
        Directory.SetCurrentDirectory(previous_dir);
    }

    // Clicks "Verifizieren" and returns the text of the message box it shows, closing it; null if none shows.
    static string Verify(frm_login form, string code)
    {
        form.Show();
        form.Controls["box_lic"].Text = code;
        string message = null;
        // A modal dialog keeps PerformClick from returning until the dialog closes, and these
        // ticks run inside that dialog's message loop.
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form open in Application.OpenForms)
            {
                if (open.GetType().Name != "MessageBoxForm") continue;
                message = (string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open);
                open.Close();
                return;
            }
        };
        timer.Start();
        ((Button)form.Controls["btn_register"]).PerformClick();
        // Stopping here keeps stray ticks from closing later dialogs; message stays null if no
        // MessageBoxForm appeared.
        timer.Stop();
        return message;
    }

    [Test]
    public void StartReadsOrCreatesLicFile()
    {
        using (var form = new frm_login())
        {
            Assert.That(File.Exists(frm_login.LIC_FILE));
            Assert.That(form.Controls["box_lic"].Text, Is.Empty);
        }
        // The trailing newline is written, but the field is expected to show just CODE-1.
        File.WriteAllText(frm_login.LIC_FILE, "CODE-1\n");
        using (var form = new frm_login())
        {
            Assert.That(form.Controls["box_lic"].Text, Is.EqualTo("CODE-1"));
        }
    }

    [Test]
    public void UnknownCodeIsRefusedAndLicFileKept()
    {
        File.WriteAllText(frm_login.LIC_FILE, "CODE-1\n");
        using (var form = new frm_login())
        {
            Assert.That(Verify(form, "CODE-2"), Is.EqualTo("Ungültiger Lizenzschlüssel!"));
        }
        // After a refused code the file must be unchanged, trailing newline included.
        Assert.That(File.ReadAllText(frm_login.LIC_FILE), Is.EqualTo("CODE-1\n"));
    }

    [Test]
    public void UnreachableDatabaseIsReported()
    {
        // Port 1 on localhost is expected to refuse connections, which triggers the database
        // message.
        frm_login.CONNECTION_STRING = "server=127.0.0.1;port=1";
        using (var form = new frm_login())
        {
            Assert.That(Verify(form, "CODE-1"), Is.EqualTo("Es konnte keine Verbindung zur Datenbank aufgebaut werden!"));
        }
    }

    [Test]
    public void EmptyFieldShowsNoMessage()
    {
        using (var form = new frm_login())
        {
            Assert.That(Verify(form, ""), Is.Null);
        }
    }
}
