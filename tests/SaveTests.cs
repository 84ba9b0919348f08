/*
 * Writes a save with a few changed fields and reads it back with a second reader, checking that
 * each field survives.
 */
using System.IO;
using Xunit;

public class SaveTests
{
	[Fact]
	public void ProgressIsKeptBetweenRuns()
	{
		string path = Path.Combine(Scenes.Fresh(), "XML_USER_DATA.xml");
		GameDataReader reader = new GameDataReader();
		// A missing save file loads as null.
		Assert.Null(reader.load(path, typeof(PresistantVO)));

		PresistantVO save = new PresistantVO(true);
		save.money = 1234;
		save.levels[1] = true;
		save.levelStars[0] = 3;
		save.curCloth = "cloth02";
		Assert.True(reader.save(save, path, typeof(PresistantVO)));

		// A new reader ensures the values come from the file.
		PresistantVO read = (PresistantVO)new GameDataReader().load(path, typeof(PresistantVO));
		Assert.Equal(1234, read.money);
		Assert.Equal(save.levels, read.levels);
		Assert.Equal(save.levelStars, read.levelStars);
		Assert.Equal("cloth02", read.curCloth);
	}
}
