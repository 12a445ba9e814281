using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DTXGC.Tests
{
	/// <summary>
	/// The program's main window on a UI thread of its own, as Program.Main runs it, with a way to answer its dialogs.
	/// </summary>
	static class Ui
	{
		public static readonly Form1 Form = Open();

		static Form1 Open()
		{
			Form1 form = null;
			var shown = new ManualResetEventSlim();
			var thread = new Thread(() =>
			{
				form = new Form1();
				form.Shown += (s, e) => shown.Set();
				Application.Run(form);
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.IsBackground = true;
			thread.Start();
			shown.Wait(TimeSpan.FromSeconds(60));
			// The start ends with the info text put into the Log tab.
			WaitFor(() => form.textBoxCommon.Text != "", form);
			return form;
		}

		public static void Run(Action action) => Form.Invoke(action);

		public static T Get<T>(Func<T> func) => (T)Form.Invoke(func);

		/// <summary>Starts the action on the UI thread without waiting, for one that opens a dialog.</summary>
		public static void Start(Action action) => Form.BeginInvoke(action);

		public static void WaitFor(Func<bool> condition, Form1 form = null, Func<string> describe = null)
		{
			form = form ?? Form;
			for (int i = 0; i < 600; i++)
			{
				if ((bool)form.Invoke(condition))
				{
					return;
				}
				Thread.Sleep(50);
			}
			throw new TimeoutException(describe == null ? null : (string)form.Invoke(describe));
		}

		/// <summary>
		/// Waits for a dialog that has the button, types the text into its editable box when given, and clicks the button.
		/// </summary>
		public static void Answer(string button, string text = null)
		{
			Form answered = null;
			WaitFor(() =>
			{
				foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != Form && f.Visible).ToList())
				{
					var controls = All(dialog).ToList();
					var found = controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == button);
					if (found != null)
					{
						// On the dialog's own thread: the modules' worker threads show message boxes too.
						found.BeginInvoke((Action)(() =>
						{
							if (text != null)
							{
								controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = text;
							}
							found.PerformClick();
						}));
						answered = dialog;
						return true;
					}
				}
				return false;
			}, null, () => button + " not among: " + string.Join(" | ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " " + string.Join(",", All(f).OfType<Button>().Select(b => b.Text)))));
			WaitFor(() => answered.IsDisposed || !answered.Visible);
		}

		static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
	}
}
