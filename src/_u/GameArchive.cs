/*
 * Parses the header at the start of a game archive from a ByteStreamReader, reading the fields in
 * stream order: a 16-bit version, an optional JSON-encoded UGWMeta, a game-mode byte and a 32-bit
 * voxel count.
 */
using System;
using UnityEngine;
using System.IO.Compression;
using UGenEx;

namespace _u
{
    #region Headers

    [Serializable]
    public class UGWMeta {
        public float spanX;
        public float spanZ;
        public float height;
        public string scene;

        /// <summary>
        /// True only when all four fields hold their default values: zero spans and height and a
        /// null scene.
        /// </summary>
        public bool IsDefault() {
            return spanX == 0 && height == 0 && spanZ == 0 && scene == null;
        }
    }
    #endregion

    public class ArchiveHeader
    {
        public int version;
        public UGWMeta meta;
        public int voxelCount;
        public GameMode gameMode;

        public static ArchiveHeader Get(ByteStreamReader reader)
        {
            var header = new ArchiveHeader();
            header.version = reader.ReadS16();
            // Versions above 6 are refused. Versions 5 and 6 carry a meta string, and older
            // versions leave meta null.
            if (header.version > 6)
                throw new GameArchiveVersionException(header.version);
            var hasMeta = header.version > 4;
            if (hasMeta)
                header.meta = JsonUtility.FromJson<UGWMeta>(reader.ReadString());
            else
                header.meta = null;
            header.gameMode = (GameMode)reader.ReadByte();
            header.voxelCount = reader.ReadS32();
            return header;
        }

    }
}
