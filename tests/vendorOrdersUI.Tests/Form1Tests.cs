using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace vendorOrdersUI.Tests
{
	// Form1 as Main creates it; the recommendations come from the stand-in SpaceTime backend.
	public class Form1Tests
	{
		private static string root = findRoot(AppDomain.CurrentDomain.BaseDirectory);

		/// <summary>
		/// Walks up the parent directories from the test's base directory until one holds a stubs
		/// folder. TrimEnd('/') keeps GetDirectoryName from giving back the same directory for a
		/// path that ends in a slash.
		/// </summary>
		private static string findRoot(string dir)
		{
			return Directory.Exists(Path.Combine(dir, "stubs")) ? dir : findRoot(Path.GetDirectoryName(dir.TrimEnd('/')));
		}

		private static Form1 fromBackend(string dataFile)
		{
			ProcessStartInfo ps = new ProcessStartInfo("mono", "SpaceTimeServer.exe \"" + dataFile + "\"");
			ps.UseShellExecute = false;
			ps.RedirectStandardOutput = true;
			ps.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
			Process backend = Process.Start(ps);
			try
			{
				// ReadLine blocks until the server prints its banner, which it does only after
				// registering its channel and marshaling the adapter, so Form1 connects to a
				// backend that is ready.
				Assert.StartsWith("SpaceTime backend serving", backend.StandardOutput.ReadLine());
				return new Form1();
			}
			finally
			{
				// Runs once the constructor returns or the assertion fails, so no backend outlives
				// the test. WaitForExit makes sure the process is gone before a later test starts
				// another one on the same port.
				if(!backend.HasExited) backend.Kill();
				backend.WaitForExit();
			}
		}

		private static ArrayList panelTexts(Form1 form, Type type)
		{
			ArrayList texts = new ArrayList();
			foreach(Control c in form.Controls["panel1"].Controls)
				if(c.GetType() == type) texts.Add(c.Text.Trim());
			return texts;
		}

		[Fact]
		public void VendorQuestionsShowTheFirstChildOfEachQuestion()
		{
			Form1 form = new Form1("xmlVendorQuestionDisplay", Path.Combine(root, "examples/vendorQuestions.xml"));
			Assert.Equal("Vendor Elicitor Output", form.Controls["titleLabel"].Text);
			Assert.Equal(new string[] {"Question...", "Question..."}, panelTexts(form, typeof(Label)).ToArray());
			Assert.Equal(new string[] {"Is the order for 20 flower arrangements from Bloomfield Florists still needed for the Banquet?",
				"Can Sentinel Guard Co. send 5 more guards to the Reception in Crystal Hall?"}, panelTexts(form, typeof(RichTextBox)).ToArray());
		}

		[Fact]
		public void RoomQuestionsShowTheSeventhChildOfEachQuestion()
		{
			Form1 form = new Form1("xmlRoomQuestionsDisplay", Path.Combine(root, "examples/roomQuestions.xml"));
			Assert.Equal("Room and Event Elicitor Output", form.Controls["titleLabel"].Text);
			Assert.Equal(new string[] {"Can the Banquet move from Lakeside Hall to Crystal Hall?",
				"Does Session A2 need Room Birch for a whole hour?"}, panelTexts(form, typeof(RichTextBox)).ToArray());
		}

		[Fact]
		public void QuestionsThatCantBeReadAreReportedOnTheConsole()
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			// Console output is captured because the mismatched file is expected to be reported
			// there rather than thrown. It is restored in finally so later tests do not write into
			// this buffer.
			Console.SetOut(output);
			try
			{
				new Form1("xmlRoomQuestionsDisplay", Path.Combine(root, "examples/vendorQuestions.xml"));
			}
			finally
			{
				Console.SetOut(console);
			}
			Assert.StartsWith("Problem encountered while trying to display room and event elicitor output.", output.ToString());
		}

		[Fact]
		public void BackendChangesAreShownBestFirstWithTheirTexts()
		{
			Form1 form = fromBackend(Path.Combine(root, "stubs/SpaceTimeServer/sample.xml"));
			string titles = "";
			// Leaves out the link-like labels, keeping only the change kinds, each followed by a
			// space.
			foreach(string t in panelTexts(form, typeof(Label))) if(!t.StartsWith("Click here to")) titles += t + " ";
			Assert.Equal("add modify delete add modify delete ", titles);
			Assert.Equal(new string[] {
				"Add a vendor order for flower arrangement  from Bloomfield Florists. This order will be for Banquet in Lakeside Hall starting at 15:00 on 1/5/2006  for 30 minutes. The number to order is 20 and the cost is $1500.50.",
				"Modify the vendor order for uniformed security from Sentinel Guard Co.. This order is for Reception in Crystal Hall starting at 14:30 on 1/5/2006  for 15 minutes. Increase the number ordered by 5.",
				"Cancel the vendor order for stations from Confer.NET services. This order is for Session A2 in Room Birch starting at 12:30 on 2/5/2006  for one hour.",
				"Add a vendor order for uniformed security  from Sentinel Guard Co.. This order will be in \t\t\t\t\t\tCrystal Hall starting at 19:00 on 1/6/2006  for 2 hours and one minute. The number to order is 4 and the cost is $400.",
				"Modify the vendor order for flower arrangement from Bloomfield Florists. This order is for Banquet in Lakeside Hall starting at 15:00 on 1/5/2006  for 30 minutes. Decrease the number ordered by 8.",
				"Cancel the vendor order for service from Unknown. This order is in Lakeside Hall starting at 9:05 on 1/6/2006  for one hour and 30 minutes."},
				panelTexts(form, typeof(RichTextBox)).ToArray());
		}

		[Fact]
		public void BackendWithoutChangesShowsNoRecommendedChanges()
		{
			string data = Path.GetTempFileName();
			// An empty adapter element deserializes with every collection at its empty default, so
			// the form receives zero changes.
			File.WriteAllText(data, "<SpaceTimeDataAdapter />");
			Form1 form = fromBackend(data);
			Assert.Equal(new string[] {"No recommended changes"}, panelTexts(form, typeof(Label)).ToArray());
		}

		[Fact]
		public void OrderLinksOpenTheOrderUrlOrElseTheVendorUrl()
		{
			Form1 form = fromBackend(Path.Combine(root, "stubs/SpaceTimeServer/sample.xml"));
			string log = Path.GetTempFileName();
			Environment.SetEnvironmentVariable("IEXPLORE_LOG", log);
			// Both variables are set in this test process, and child processes it starts inherit
			// them. The stubs folder goes first on a colon-separated, Unix-style PATH.
			Environment.SetEnvironmentVariable("PATH", Path.Combine(root, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH"));
			MethodInfo onClick = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
			Control links = form.Controls["panel1"];
			onClick.Invoke(links.Controls[0], new object[] {EventArgs.Empty});
			onClick.Invoke(links.Controls[9], new object[] {EventArgs.Empty});
			// The clicks can return before the log lines are written, so this polls every 100 ms
			// for up to about 10 seconds until two lines are present.
			for(int i = 0; i < 100 && File.ReadAllLines(log).Length < 2; i++) Thread.Sleep(100);
			string[] opened = File.ReadAllLines(log);
			// Contains checks each line on its own, so the order in which the two addresses are
			// logged does not matter.
			Assert.Contains("iexplore: http://vendors.spacetime.example/orders/new/1", opened);
			Assert.Contains("iexplore: http://vendors.spacetime.example/orders", opened);
		}
	}
}
