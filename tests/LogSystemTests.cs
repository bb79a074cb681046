/*
 * Checks LogSystem's output by sending the console into a StringWriter for each test and reading
 * back the lines that UnityEngine.Debug wrote. Each line's prefix shows the level, and its tail
 * shows the category tag, context name and message. Dispose restores the console and the shared
 * mask.
 */
using System;
using System.IO;
using CaldeRex;
using Xunit;

// The mask and the console are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public partial class LogSystemTests : IDisposable
{
	/// <summary>
	/// Collects everything written to the console during one test.
	/// </summary>
	private readonly StringWriter m_Output = new StringWriter();
	/// <summary>
	/// Read before the constructor redirects, so Dispose can put the real console back.
	/// </summary>
	private readonly TextWriter m_Console = Console.Out;
	private readonly UnityEngine.Object m_Player = new UnityEngine.Object { name = "Player" };

	public LogSystemTests()
	{
		// xUnit builds a new instance for each test, so each test reads only its own output.
		Console.SetOut(m_Output);
	}


	public void Dispose()
	{
		Console.SetOut(m_Console);
		// Tests remove categories from the mask, and restoring All keeps that from leaking into
		// the next test.
		LogSystem.AddCategoryToMask(LogCategory.All);
	}


	private string[] Lines()
	{
		// The final newline would leave an empty last entry; RemoveEmptyEntries drops it so the
		// counts match the entries logged.
		return m_Output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
	}


	[Fact]
	public void MessagesGoToLogStampedAndFiltered()
	{
		LogSystem.Message("hi", m_Player);
		LogSystem.Message(LogCategory.Audio, "plain");
		// When a condition is given, the message is logged only if it is false: "holds" is dropped
		// and "fails" is kept.
		LogSystem.Message(LogCategory.Audio, true, "holds");
		LogSystem.Message(LogCategory.Audio, false, "fails", m_Player);
		LogSystem.RemoveCategoryFromMask(LogCategory.Audio);
		LogSystem.Message(LogCategory.Audio, "masked");

		var lines = Lines();
		Assert.Equal(3, lines.Length);
		// Expected shape is the level, a time as hh:mm:ss.fff, the tag, then the context name
		// before the message; a call with no category gives General.
		Assert.Matches(@"^Log: \d\d:\d\d:\d\d\.\d{3}: \[General\] Player: hi$", lines[0]);
		Assert.EndsWith(": [Audio] plain", lines[1]);
		Assert.EndsWith(": [Audio] Player: fails", lines[2]);
	}


	[Fact]
	public void WarningsGoToLogWarningAndAreFiltered()
	{
		LogSystem.Warning("hi");
		LogSystem.Warning(LogCategory.Camera, "plain", m_Player);
		LogSystem.Warning(LogCategory.Camera, true, "holds");
		LogSystem.Warning(LogCategory.Camera, false, "fails");
		LogSystem.RemoveCategoryFromMask(LogCategory.Camera);
		LogSystem.Warning(LogCategory.Camera, "masked");

		var lines = Lines();
		Assert.Equal(3, lines.Length);
		Assert.All(lines, line => Assert.StartsWith("Warning: ", line));
		Assert.EndsWith(": [General] hi", lines[0]);
		Assert.EndsWith(": [Camera] Player: plain", lines[1]);
		Assert.EndsWith(": [Camera] fails", lines[2]);
	}


	[Fact]
	public void ErrorsAndFailedAssertsAlwaysGoToLogError()
	{
		// With every category masked out, errors and failed asserts are still expected to print.
		LogSystem.RemoveCategoryFromMask(LogCategory.All);
		LogSystem.Error("hi", m_Player);
		LogSystem.Error(LogCategory.Physics, "plain");
		LogSystem.Assert(true, "holds");
		LogSystem.Assert(false, "fails");
		LogSystem.Assert(LogCategory.Physics, true, "holds");
		LogSystem.Assert(LogCategory.Physics, false, "fails");

		var lines = Lines();
		Assert.Equal(4, lines.Length);
		Assert.All(lines, line => Assert.StartsWith("Error: ", line));
		Assert.EndsWith(": [General] Player: hi", lines[0]);
		Assert.EndsWith(": [Physics] plain", lines[1]);
		Assert.EndsWith(": [General] fails", lines[2]);
		Assert.EndsWith(": [Physics] fails", lines[3]);
	}


	[Fact]
	public void ExceptionsLogTheirFullTextAsErrors()
	{
		Exception caught;
		try
		{
			throw new InvalidOperationException("locked");
		}
		catch (Exception e)
		{
			caught = e;
		}
		LogSystem.Exception(caught);
		LogSystem.Exception(LogCategory.SaveGame, caught, m_Player);

		string output = m_Output.ToString();
		Assert.StartsWith("Error: ", output);
		Assert.Contains(": [General] " + caught, output);
		Assert.Contains(": [SaveGame] Player: " + caught, output);
		Assert.Contains(" at LogSystemTests.", output);
		// A null exception is expected to throw rather than be skipped.
		Assert.Throws<NullReferenceException>(() => LogSystem.Exception(null));
	}


	[Fact]
	public void MaskDropsAndRestoresCategories()
	{
		LogSystem.RemoveCategoryFromMask(LogCategory.Audio);
		// Gameplay is still in the mask, so this combined value is logged, and its tag is expected
		// to print empty.
		LogSystem.Message(LogCategory.Gameplay | LogCategory.Audio, "combined");
		LogSystem.AddCategoryToMask(LogCategory.Audio);
		LogSystem.Warning(LogCategory.Audio, "back");
		LogSystem.RemoveCategoryFromMask(LogCategory.All);
		LogSystem.Message(LogCategory.All, "silenced");
		LogSystem.Warning(LogCategory.General, "silenced");
		LogSystem.Message(LogCategory.None, "never");

		var lines = Lines();
		Assert.Equal(2, lines.Length);
		Assert.EndsWith(": [] combined", lines[0]);
		Assert.EndsWith(": [Audio] back", lines[1]);
	}
}
