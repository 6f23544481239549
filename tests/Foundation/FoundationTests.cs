/*
 * Small checks of foundation pieces: screen resolution, object pooling, a FlatBuffers colour,
 * archive header parsing, category-to-doll-part mapping and one-time events. Archive builds a
 * header in memory for ArchiveHeader.Get to read. The header holds a short version, then, when
 * meta is given, a length-prefixed UTF-8 meta JSON, and finally a game mode byte and a voxel
 * count.
 */
using System.IO;
using System.Text;
using Google.FlatBuffers;
using Quirk.Data;
using UGenEx;
using UnityEngine;
using Xunit;

public class FoundationTests : SceneTest
{
	[Fact]
	public void ResolutionOptionSetsTheScreen()
	{
		var option = StandIn.Spawn<ResolutionOption>("Option");
		option.resolution = new Resolution { width = 1280, height = 720 };

		option.UpdateResolution();

		Assert.Equal((1280, 720), (Screen.width, Screen.height));
	}

	[Fact]
	public void PoolInstantiatesWhenEmptyAndReusesFreedObjects()
	{
		var prefab = new GameObject("Coin");
		var pool = new GameObjectPool();

		GameObject first = pool.Allocate(new[] { prefab });
		// An empty pool instantiates the prefab, which gives Unity's "(Clone)" suffix.
		Assert.Equal("Coin(Clone)", first.name);

		// The object is freed while inactive, and Allocate returns that same instance active
		// again.
		first.SetActive(false);
		pool.Free(first);
		Assert.Same(first, pool.Allocate(new[] { prefab }));
		Assert.True(first.activeSelf);
	}

	[Fact]
	public void HexColorReadsBackAsHexAndChannels()
	{
		var builder = new FlatBufferBuilder(16);
		var offset = HexColor.CreateHexColor(builder, 0xFF8000C0);
		ByteBuffer buffer = builder.DataBuffer;

		// FlatBuffers offsets count from the end of the buffer, so the table starts at Length
		// minus the offset.
		HexColor color = new HexColor().__assign(buffer.Length - offset.Value, buffer);

		Assert.Equal(0xFF8000C0u, color.Hex);
		// Bytes FF, 80, 00 and C0 read as red 1, green 128/255, blue 0 and alpha 192/255. The
		// colours are compared as strings.
		Assert.Equal(new Color(1f, 128 / 255f, 0f, 192 / 255f).ToString(), color.UnityColor.ToString());
	}

	private static ByteStreamReader Archive(short version, string meta)
	{
		var stream = new MemoryStream();
		var writer = new BinaryWriter(stream);
		writer.Write(version);
		if (meta != null)
		{
			// The meta length is an unsigned 16-bit byte count, written before the bytes
			// themselves.
			writer.Write((ushort)Encoding.UTF8.GetByteCount(meta));
			writer.Write(Encoding.UTF8.GetBytes(meta));
		}
		// Game mode 3 and voxel count 1234 follow the meta in every archive.
		writer.Write((byte)3);
		writer.Write(1234);
		stream.Position = 0;
		return new ByteStreamReader(stream);
	}

	[Fact]
	public void ArchiveHeaderReadsMetaFromVersion5AndRefusesAbove6()
	{
		var header = _u.ArchiveHeader.Get(Archive(6, "{\"spanX\":16,\"spanZ\":8,\"height\":4,\"scene\":\"Beach\"}"));
		Assert.Equal((6, 16f, "Beach", (GameMode)3, 1234), (header.version, header.meta.spanX, header.meta.scene, header.gameMode, header.voxelCount));
		Assert.False(header.meta.IsDefault());

		// No meta is written at version 4, so meta is null while the voxel count is still read.
		var old = _u.ArchiveHeader.Get(Archive(4, null));
		Assert.Null(old.meta);
		Assert.Equal(1234, old.voxelCount);

		// Empty JSON at version 5 gives default meta, and version 7 throws.
		Assert.True(_u.ArchiveHeader.Get(Archive(5, "{}")).meta.IsDefault());
		Assert.Throws<GameArchiveVersionException>(() => _u.ArchiveHeader.Get(Archive(7, "{}")));
	}

	[Fact]
	public void CategoriesMapToDollPartsAndUnknownOnesFallBackWithAWarning()
	{
		Assert.Equal(DollParts.Hat, Quirk.Avatar.CategoryToPart("hat"));
		Assert.Equal(DollParts.Torso, Quirk.Avatar.CategoryToPart("dress"));
		Assert.Equal(DollParts.Accessory2, Quirk.Avatar.CategoryToPart("jewelry"));
		Assert.Empty(logs);

		// The unknown category "cape" falls back to Accessory1 and logs a warning.
		Assert.Equal(DollParts.Accessory1, Quirk.Avatar.CategoryToPart("cape"));
		Assert.Equal((LogType.Warning, "Doll part not found for category: cape"), (logs[0].type, logs[0].message));
		Assert.Equal(new[] { "skin", "hair" }, Quirk.Dye.tags);
	}

	[Fact]
	public void EventOnceIsLoggedOnlyOnce()
	{
		var once = new GAEventOnce("FirstHome");

		once.Dispatch();
		once.Dispatch();

		// The second Dispatch logs nothing.
		Assert.Single(logs, l => l.message.Contains("FirstHome"));
		Assert.True(once.isUsed);
	}
}
