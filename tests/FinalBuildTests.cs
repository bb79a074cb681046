/*
 * With this symbol undefined, the test expects these LogSystem calls to vanish along with their
 * argument expressions, so nothing runs or prints.
 */
#undef DORRETIX_NOT_FINAL
using CaldeRex;
using Xunit;

public partial class LogSystemTests
{
	[Fact]
	public void FinalBuildsDropCallsAndTheirArguments()
	{
		int evaluated = 0;
		LogSystem.Message((++evaluated).ToString());
		LogSystem.Warning(LogCategory.Audio, (++evaluated).ToString());
		LogSystem.Error((++evaluated).ToString());
		LogSystem.Assert(false, (++evaluated).ToString());
		LogSystem.Exception(null);

		Assert.Equal(0, evaluated);
		Assert.Empty(m_Output.ToString());
	}
}
