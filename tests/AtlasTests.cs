/*
 * Writes two atlas files into Resources under Application.dataPath, which Session points at a
 * fresh temporary folder. It then builds a scene holding only a TextAtlasManager that lists a
 * missing, a valid and an unparsable atlas, and checks that lookups give the file's values for
 * known names and zeros for everything else.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class AtlasTests
{
	[Fact]
	public void AtlasReaderAnswersForKnownAtlasAndFrameAndZeroOtherwise()
	{
		string resources = Path.Combine(Application.dataPath, "Resources");
		Directory.CreateDirectory(resources);
		// The frame 2, 4, 30, 20 and the size 512 by 256 written here are the values the first two
		// asserts expect.
		File.WriteAllText(Path.Combine(resources, "birds.txt"), "{\"frames\": [{\"filename\": \"bird.png\",\n \"frame\": {\"x\": 2, \"y\": 4, \"w\": 30, \"h\": 20}}],\n \"meta\": {\"size\": {\"w\": 512, \"h\": 256}}}");
		File.WriteAllText(Path.Combine(resources, "broken.txt"), "not JSON");
		TextAtlasManager atlas = null;
		Engine.builder = level =>
		{
			atlas = new GameObject("Atlas").AddComponent<TextAtlasManager>();
			atlas.atlasJSONs = new[] { "missing", "birds", "broken" };
		};
		Engine.Load("Atlas");
		Engine.builder = Scenes.Build;

		Assert.Equal(new Vector2(512, 256), atlas.GetMetaDataFor("birds"));
		Assert.Equal(new Rect(2, 4, 30, 20), atlas.GetRectFor("bird.png", "birds"));
		// A broken file, a missing file and an unlisted name each give zero rather than an
		// exception.
		Assert.Equal(Vector2.zero, atlas.GetMetaDataFor("broken"));
		Assert.Equal(Vector2.zero, atlas.GetMetaDataFor("missing"));
		Assert.Equal(Vector2.zero, atlas.GetMetaDataFor("fish"));
		Assert.Equal(new Rect(0, 0, 0, 0), atlas.GetRectFor("cat.png", "birds"));
		Assert.Equal(new Rect(0, 0, 0, 0), atlas.GetRectFor("bird.png", "fish"));
	}
}
