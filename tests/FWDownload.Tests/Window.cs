using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRALAREN.FWDownload;

namespace FWDownload.Tests
{
    /// <summary>The program's main window, opened with a command line, its controls reached by name.</summary>
    internal sealed class Window : IDisposable
    {
        public readonly DRALAREN.FWDownload.FWDownload Form;

        public Window(params string[] cmdLine)
        {
            Form = new DRALAREN.FWDownload.FWDownload(cmdLine);
            Form.Show();
        }

        public string Text(string controlName)
        {
            return Control(controlName).Text;
        }

        public Control Control(string name)
        {
            return Form.Controls.Find(name, true).Single();
        }

        public object Call(string method, params object[] args)
        {
            return typeof(DRALAREN.FWDownload.FWDownload).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, args);
        }

        public bool Running
        {
            get
            {
                var runner = typeof(DRALAREN.FWDownload.FWDownload).GetField("_actionRunner", BindingFlags.Instance | BindingFlags.NonPublic);
                return ((ActionRunner)runner.GetValue(Form)).Running;
            }
        }

        /// <summary>Closes the window as its Close button does (disconnecting), then lets it go.</summary>
        public void Dispose()
        {
            if (Form.Visible)
            {
                Form.BeginInvoke(new MethodInvoker(() => Call("Shutdown")));
                Install.PumpUntil(() => !Form.Visible);
            }
            // The window registers with the static EnableLogic; a closed one must not hear later tests.
            typeof(EnableLogic).GetEvent("UpdateButtons").RemoveEventHandler(null,
                Delegate.CreateDelegate(typeof(EnableLogic.UpdateButtonsEventHandler), Form, "EnableLogicUpdateButtons"));
            Form.Dispose();
        }
    }
}
