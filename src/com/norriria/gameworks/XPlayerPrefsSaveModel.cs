/*
 * Holds typed key-value pools and persists them as one checksummed file, with a copy kept in
 * PlayerPrefs. Each value type lives in its own dictionary of small serializable records that
 * repeat the key, with vectors flattened into floats. Save serializes the whole model to JSON and
 * prefixes a 16-byte header of two 4-byte tags, a CRC32 and a length; it writes this chunk first
 * to PlayerPrefs as Base64 and then to the file. LoadFromData reads the file, checks the tags and
 * checksum, and falls back to the PlayerPrefs copy when the file is too short or fails a check.
 */
namespace com.norriria.gameworks
{
    using System;
    using System.IO;
    using System.Text;
    using System.Collections.Generic;
    using UnityEngine;

    [Serializable]
    public class XPlayerPrefsSaveModel
    {
        /// <summary>
        /// Every load attempt through LoadFromData sets this, whether data was found, the backup
        /// was used, or an error was caught.
        /// </summary>
        public bool IsLoaded => isLoaded;

        bool isLoaded;
        /// <summary>
        /// Set by every mutator and by loading; Save clears it on entry and skips when it is false.
        /// </summary>
        bool isChanged;

        string savePath;
        string saveName;

        /// <summary>
        /// Appended to the file name to form the PlayerPrefs key of the backup, so
        /// "xplayerprefs.sav" becomes "xplayerprefs.sav_bkdata".
        /// </summary>
        const string BK_SUFFIX = "_bkdata";

        /// <summary>
        /// Stores the key beside the value, so each pool entry's value also names its key.
        /// </summary>
        [Serializable]
        public struct UString
        {
            public string Key;
            public string Value;

            public UString(string pKey, string pValue)
            {
                Key = pKey;
                Value = pValue;
            }
        }

        [Serializable]
        public struct UFloat
        {
            public string Key;
            public float Value;

            public UFloat(string pKey, float pValue)
            {
                Key = pKey;
                Value = pValue;
            }
        }

        [Serializable]
        public struct UInteger
        {
            public string Key;
            public int Value;

            public UInteger(string pKey, int pValue)
            {
                Key = pKey;
                Value = pValue;
            }
        }

        [Serializable]
        public struct UBoolean
        {
            public string Key;
            public bool Value;

            public UBoolean(string pKey, bool pValue)
            {
                Key = pKey;
                Value = pValue;
            }
        }

        /// <summary>
        /// The vector is copied into plain float fields, so the record holds no Unity vector type.
        /// </summary>
        [Serializable]
        public struct UVector2
        {
            public string Key;
            public float ValueX;
            public float ValueY;
            public UVector2(string pKey, Vector2 vector2)
            {
                Key = pKey;
                ValueX = vector2.x;
                ValueY = vector2.y;
            }

            public Vector2 ToVector2()
            {
                return new Vector2(ValueX, ValueY);
            }
        }

        [Serializable]
        public struct UVector3
        {
            public string Key;
            public float ValueX;
            public float ValueY;
            public float ValueZ;

            public UVector3(string pKey, Vector3 vector3)
            {
                Key = pKey;
                ValueX = vector3.x;
                ValueY = vector3.y;
                ValueZ = vector3.z;
            }

            public Vector2 ToVector2()
            {
                return new Vector2(ValueX, ValueY);
            }
            public Vector3 ToVector3()
            {
                return new Vector3(ValueX, ValueY, ValueZ);
            }
        }

        /// <summary>
        /// The constructor's pools compare keys ignoring case, so "Gold" and "GOLD" are one entry;
        /// a load replaces these pools with the deserialized model's dictionaries.
        /// </summary>
        [SerializeField] public Dictionary<string, UString> strPool = new Dictionary<string, UString>(StringComparer.OrdinalIgnoreCase);
        [SerializeField] public Dictionary<string, UFloat> floatPool = new Dictionary<string, UFloat>(StringComparer.OrdinalIgnoreCase);
        [SerializeField] public Dictionary<string, UInteger> intPool = new Dictionary<string, UInteger>(StringComparer.OrdinalIgnoreCase);
        [SerializeField] public Dictionary<string, UBoolean> boolPool = new Dictionary<string, UBoolean>(StringComparer.OrdinalIgnoreCase);
        [SerializeField] public Dictionary<string, UVector2> vector2Pool = new Dictionary<string, UVector2>(StringComparer.OrdinalIgnoreCase);
        [SerializeField] public Dictionary<string, UVector3> vector3Pool = new Dictionary<string, UVector3>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Two lookups, ContainsKey then the indexer; an absent key returns defaultValue, and a
        /// null key throws ArgumentNullException.
        /// </summary>
        public int GetInt(string key, int defaultValue)
        {
            int fetchedValue = defaultValue;
            if (intPool.ContainsKey(key))
            {
                fetchedValue = intPool[key].Value;
            }
            return fetchedValue;
        }

        public string GetString(string key, string defaultValue)
        {
            string fetchedValue = defaultValue;

            if (strPool.ContainsKey(key))
            {
                fetchedValue = strPool[key].Value;
            }

            return fetchedValue;
        }

        public bool GetBool(string key, bool defaultValue)
        {
            bool fetchedValue = defaultValue;
            if (boolPool.ContainsKey(key))
            {
                fetchedValue = boolPool[key].Value;
            }

            return fetchedValue;
        }

        public float GetFloat(string key, float defaultValue)
        {
            float fetchedValue = defaultValue;
            if (floatPool.ContainsKey(key))
            {
                fetchedValue = floatPool[key].Value;
            }

            return fetchedValue;
        }

        /// <summary>
        /// Reads only the Vector2 pool, so a key written by SetVector3 is not found here.
        /// </summary>
        public Vector2 GetVector2(string key, Vector2 defaultValue)
        {
            Vector2 fetchedValue = defaultValue;
            if (vector2Pool.ContainsKey(key))
            {
                fetchedValue = vector2Pool[key].ToVector2();
            }

            return fetchedValue;
        }

        public Vector3 GetVector3(string key, Vector3 defaultValue)
        {
            Vector3 fetchedValue = defaultValue;
            if (vector3Pool.ContainsKey(key))
            {
                fetchedValue = vector3Pool[key].ToVector3();
            }

            return fetchedValue;
        }

        public void SetInt(string key, int value)
        {
            // Marked changed even when the value is the same; the checksum comparison in Save
            // later catches an unchanged payload.
            isChanged = true;
            if (intPool.ContainsKey(key))
            {
                // The records are structs, so the indexer returns a copy; the copy is changed and
                // written back, since assigning to intPool[key].Value directly would not compile.
                UInteger unit = intPool[key];
                unit.Value = value;
                intPool[key] = unit;
            }
            else
            {
                intPool.Add(key, new UInteger(key, value));
            }
        }

        public void SetString(string key, string value)
        {
            isChanged = true;
            if (strPool.ContainsKey(key))
            {
                UString unit = strPool[key];
                unit.Value = value;
                strPool[key] = unit;
            }
            else
            {
                strPool.Add(key, new UString(key, value));
            }

        }

        public void SetBool(string key, bool value)
        {
            isChanged = true;
            if (boolPool.ContainsKey(key))
            {
                UBoolean unit = boolPool[key];
                unit.Value = value;
                boolPool[key] = unit;
            }
            else
            {
                boolPool.Add(key, new UBoolean(key, value));
            }


        }

        public void SetFloat(string key, float value)
        {
            isChanged = true;
            if (floatPool.ContainsKey(key))
            {
                UFloat unit = floatPool[key];
                unit.Value = value;
                floatPool[key] = unit;
            }
            else
            {
                floatPool.Add(key, new UFloat(key, value));
            }

        }

        public void SetVector2(string key, Vector2 value)
        {
            isChanged = true;
            if (vector2Pool.ContainsKey(key))
            {
                // The vector records are rebuilt whole instead of patched.
                vector2Pool[key] = new UVector2(key, value);
            }
            else
            {
                vector2Pool.Add(key, new UVector2(key, value));
            }
        }

        public void SetVector3(string key, Vector3 value)
        {
            isChanged = true;
            if (vector3Pool.ContainsKey(key))
            {
                vector3Pool[key] = new UVector3(key, value);
            }
            else
            {
                vector3Pool.Add(key, new UVector3(key, value));
            }
        }

        public bool HasKey(string key)
        {


            if (boolPool.ContainsKey(key))
                return true;
            if (strPool.ContainsKey(key))
                return true;
            if (intPool.ContainsKey(key))
                return true;
            if (floatPool.ContainsKey(key))
                return true;
            if (vector2Pool.ContainsKey(key))
                return true;
            if (vector3Pool.ContainsKey(key))
                return true;

            return false;
        }

        public void RemoveKey(string key)
        {
            // Marks the model changed even if no pool held the key, and removes the key from every
            // pool that did.
            isChanged = true;
            if (boolPool.ContainsKey(key))
                boolPool.Remove(key);
            if (strPool.ContainsKey(key))
                strPool.Remove(key);
            if (intPool.ContainsKey(key))
                intPool.Remove(key);
            if (floatPool.ContainsKey(key))
                floatPool.Remove(key);
            if (vector2Pool.ContainsKey(key))
                vector2Pool.Remove(key);
            if (vector3Pool.ContainsKey(key))
                vector3Pool.Remove(key);
        }

        public void DeleteAll()
        {
            isChanged = true;
            boolPool.Clear();
            strPool.Clear();
            intPool.Clear();
            floatPool.Clear();
            vector2Pool.Clear();
            vector3Pool.Clear();
        }

        /// <summary>
        /// Checksum of the last payload written to disk; loading does not set it, so each session
        /// it starts from its initial value.
        /// </summary>
        int lastCrc = -255;

        /// <summary>
        /// True only while Save runs; a Save call during that time returns at once.
        /// </summary>
        bool inFSWrite = false;

        byte[] chunkdata;

        public void Save(string path, string fileName, Action onComplete)
        {
            // Nothing is written when no mutator or load has run since the last Save.
            if (!isChanged || inFSWrite)
            {
                return;
            }

            // Cleared before writing, so only a failure, through the catch below, marks the data
            // changed again.
            isChanged = false;
            savePath = path;
            saveName = fileName;
            inFSWrite = true;
            try
            {
                // The whole model is serialized and encoded as UTF-8 without a byte-order mark;
                // the checksum covers exactly these payload bytes.
                var jsonstr = FrameworkUtils.JsonSerialize(this, false);
                UTF8Encoding bencoding = new UTF8Encoding(false);
                byte[] bits = bencoding.GetBytes(jsonstr);
                var crc = CRC32.GetCrc32(bits);
                // An identical payload is not rewritten, but onComplete still runs as if it had
                // been saved.
                if (lastCrc == crc)
                {
                    inFSWrite = false;
                    onComplete();
                    return;
                }

                lastCrc = crc;
                chunkdata = null;
                using (MemoryStream ms = new MemoryStream())
                {
                    using (BinaryWriter bw = new BinaryWriter(ms))
                    {
                        // Chunk layout: "SAVE", "DATA", a 4-byte CRC32, an Int32 length, then the
                        // payload with no further prefix, so the header is 16 bytes; a 100-byte
                        // payload gives a 116-byte chunk.
                        bw.Write(bencoding.GetBytes("SAVE"));
                        bw.Write(bencoding.GetBytes("DATA"));
                        bw.Write(crc);
                        bw.Write(bits.Length);
                        bw.Write(bits);
                        bw.Flush();
                    }

                    chunkdata = ms.ToArray();
                }

                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }

                if (chunkdata != null)
                {
                    string sfile = Path.Combine(savePath, saveName);
                    // The Base64 backup in PlayerPrefs is written and saved before the file, so a
                    // file write that fails partway still leaves a complete copy to load from.
                    PlayerPrefs.SetString(saveName + BK_SUFFIX, EncodeBase64(chunkdata));
                    PlayerPrefs.Save();
                    using (FileStream fs = File.OpenWrite(sfile))
                    {
                        // File.OpenWrite keeps existing content, so truncating to zero stops the
                        // tail of a longer previous save from remaining after the new chunk.
                        fs.Seek(0, SeekOrigin.Begin);
                        fs.SetLength(0);
                        fs.Write(chunkdata, 0, chunkdata.Length);
                        fs.Flush();
                        fs.Close();
                    }

                    inFSWrite = false;
                    onComplete();
                }

                inFSWrite = false;
            }
            catch (Exception ex)
            {
                // On failure the changed flag is raised again, so the next Save call passes the
                // first check, and the write guard is released.
                Debug.LogError(ex.Message);
                isChanged = true;
                inFSWrite = false;
            }
        }

        private static string EncodeBase64(byte[] bytes)
        {
            return Convert.ToBase64String(bytes);
        }

        private static byte[] DecodeBase64(string base64)
        {
            return Convert.FromBase64String(base64);
        }

        /// <summary>
        /// Restores the pools from the Base64 chunk stored in PlayerPrefs under fileName plus the
        /// backup suffix, with the same header, length and checksum checks as the file. When the
        /// key is absent, the given fallback string goes through the same checks. Every rejection
        /// leaves the pools untouched, and any exception, such as text that is not valid Base64, is
        /// swallowed without logging.
        /// </summary>
        void LoadFromBackup(string path, string fileName)
        {
            fileName += BK_SUFFIX;
            // Marking the model changed lets the next Save pass its changed check and write the
            // current pools back.
            isChanged = true;
            try
            {
                var backupBase64 = PlayerPrefs.GetString(fileName, "JTdCJTdE");
                UTF8Encoding bencoding = new UTF8Encoding(false);
                if (!string.IsNullOrEmpty(backupBase64))
                {
                    byte[] backupChunk = XPlayerPrefsSaveModel.DecodeBase64(backupBase64);

                    string magic = string.Empty;
                    string magicData = string.Empty;
                    int dataCrc = 0;
                    int length = 0;
                    byte[] bits = new byte[0];

                    // Fewer than 16 bytes cannot hold the header, so the chunk is rejected before
                    // reading.
                    if (backupChunk.Length < 16)
                    {
                        isLoaded = true;
                        return;
                    }
                    var ms = new MemoryStream(backupChunk);
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        br.BaseStream.Seek(0, SeekOrigin.Begin);
                        magic = bencoding.GetString(br.ReadBytes(4));
                        magicData = bencoding.GetString(br.ReadBytes(4));
                        dataCrc = br.ReadInt32();
                        length = br.ReadInt32();
                        bits = br.ReadBytes(length);
                        var payloadCrc = CRC32.GetCrc32(bits);
                        if (!magic.Equals("SAVE") || !magicData.Equals("DATA"))
                        {
                            isLoaded = true;
                            return;
                        }

                        if (payloadCrc != dataCrc)
                        {
                            isLoaded = true;
                            return;
                        }

                        // Only after both checks pass are the six pools replaced, all together, by
                        // the deserialized ones.
                        var model = FrameworkUtils.JsonDeserialize<XPlayerPrefsSaveModel>(bencoding.GetString(bits));
                        intPool = model.intPool;
                        boolPool = model.boolPool;
                        floatPool = model.floatPool;
                        strPool = model.strPool;
                        vector2Pool = model.vector2Pool;
                        vector3Pool = model.vector3Pool;
                    }
                }

            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Loads the pools from the save file. A missing file leaves the empty pools and does not
        /// look at the backup; the backup is read only when an existing file is shorter than the
        /// header, has wrong tags, or fails its checksum.
        /// </summary>
        public void LoadFromData(string path, string fileName)
        {
            // Set on every load so the first Save afterwards is not skipped by the changed check,
            // which lets a state recovered from the backup be written back to the file.
            isChanged = true;
            try
            {
                var sfile = Path.Combine(path, fileName);
                UTF8Encoding bencoding = new UTF8Encoding(false);
                if (File.Exists(sfile))
                {
                    byte[] rawBuff = File.ReadAllBytes(sfile);
                    string magic = string.Empty;
                    string magicData = string.Empty;
                    int dataCrc = 0;
                    int length = 0;
                    byte[] bits = new byte[0];

                    if (rawBuff.Length < 16)
                    {
                        isLoaded = true;
                        LoadFromBackup(path, fileName);
                        return;
                    }
                    var ms = new MemoryStream(rawBuff);
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        br.BaseStream.Seek(0, SeekOrigin.Begin);
                        magic = bencoding.GetString(br.ReadBytes(4));
                        magicData = bencoding.GetString(br.ReadBytes(4));
                        dataCrc = br.ReadInt32();
                        length = br.ReadInt32();
                        // A truncated file makes ReadBytes return fewer than length bytes, which
                        // then fails the checksum and falls back to the backup; a negative length
                        // throws instead and ends in the catch without trying the backup.
                        bits = br.ReadBytes(length);
                        var payloadCrc = CRC32.GetCrc32(bits);
                        if (!magic.Equals("SAVE") || !magicData.Equals("DATA"))
                        {
                            isLoaded = true;
                            LoadFromBackup(path, fileName);
                            return;
                        }

                        if (payloadCrc != dataCrc)
                        {
                            isLoaded = true;
                            LoadFromBackup(path, fileName);
                            return;
                        }

                        var model = FrameworkUtils.JsonDeserialize<XPlayerPrefsSaveModel>(bencoding.GetString(bits));
                        intPool = model.intPool;
                        boolPool = model.boolPool;
                        floatPool = model.floatPool;
                        strPool = model.strPool;
                        vector2Pool = model.vector2Pool;
                        vector3Pool = model.vector3Pool;
                    }
                }
                isLoaded = true;
            }
            catch (Exception ex)
            {
                // Errors still mark the model loaded and leave the pools as they were, so callers
                // go on with that data instead of a later load retrying.
                isLoaded = true;
                Debug.LogError(ex.Message);
            }
        }
    }
}
