// Stand-in for notepad.exe and fiedit.exe, the text editors the Engineer's developer test (-mode:siemens) starts
// with a file and waits for: the file named by the arguments (joined with blanks, as Notepad takes its command
// line) is shown for editing; "Save" writes it back; closing the window ends the program.
using System;
using System.IO;
using System.Windows.Forms;

static class Notepad
{
    [STAThread]
    static void Main(string[] args)
    {
        string file = string.Join(" ", args).Trim('"');
        Form form = new Form();
        form.Text = file;
        form.Width = 800;
        form.Height = 600;
        TextBox text = new TextBox();
        text.Multiline = true;
        text.ScrollBars = ScrollBars.Both;
        text.WordWrap = false;
        text.Dock = DockStyle.Fill;
        text.Text = File.Exists(file) ? File.ReadAllText(file) : "";
        Button save = new Button();
        save.Text = "Save";
        save.Dock = DockStyle.Bottom;
        save.Click += (s, e) => File.WriteAllText(file, text.Text);
        form.Controls.Add(text);
        form.Controls.Add(save);
        Application.Run(form);
    }
}
