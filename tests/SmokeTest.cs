using Xunit;
public class SmokeTest : Play
{
	[Fact]
	public void Starts() { Assert.Equal("SelectLanguage", UnityEngine.Application.loadedLevelName); }
}
