/*
 * Keeps one save as a PlayerPrefs string. The SaveGame is serialized and followed by a marker and
 * a Base64 SHA-1 hash of the text plus one salt byte, and the whole is then compressed to Base64.
 * Load reverses this, and the stored-save overload falls back to the raw string when decompression
 * fails. ProcessTamperProtection strips the marker and hash and reports a mismatch; a save with no
 * marker near its end counts as untampered. Threaded saves queue the PlayerPrefs write through the
 * main-thread dispatcher.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Code.Lib;
using Ionic.Zlib;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

namespace Code.Features.LoadSave
{
    public static class SaveGameTools
    {
        const string SAVEGAME_KEY = "save";
        const byte HASH_SALT = 235;

        public static bool HasSaveGame()
        {
            // Only the key's presence is checked, not whether its content can be loaded.
            return PlayerPrefs.HasKey(SAVEGAME_KEY);
        }

        public static void WipeSaveAndRestart(Contexts _contexts)
        {
            WipeSave();
            // The SaveSuppressed entity makes unforced saves return early, so the running game is
            // not written back before scene 0 loads.
            _contexts.appState.CreateEntity().AddSaveSuppressed("Wiping");
            SceneManager.LoadScene(0);
        }

        public static void WipeSave()
        {
            if (File.Exists("save.json"))
            {
                File.Delete("save.json");
            }
            PlayerPrefs.DeleteKey(SAVEGAME_KEY);
        }

        public static string Save(SaveGame _saveGame, bool _isThread)
        {
            string cjson = MakeJson(_saveGame, true);
            cjson = CompressionUtil.CompressToBase64(cjson);

            if (_isThread)
            {
                // The PlayerPrefs write is queued through the dispatcher, while the returned
                // string is already complete.
                UnityMainThreadDispatcher.Enqueue(() =>
                {
                    PlayerPrefs.SetString(SAVEGAME_KEY, cjson);
                    PlayerPrefs.Save();
                });
            }
            else
            {
                PlayerPrefs.SetString(SAVEGAME_KEY, cjson);
                PlayerPrefs.Save();
            }
            return cjson;
        }

        //Save versions before 5 did not use the hash.
        public static string MakeJson(SaveGame _saveGame, bool _compressed)
        {
            string json;
            json = _saveGame.Serialize(_compressed);
            var sha = SHA1.Create();
            //extreeeeeemely ugly mutable list hack:
            var utf8 = Encoding.UTF8.GetBytes(json).ToList();
            // The same byte is appended before hashing in ProcessTamperProtection; the two must
            // stay equal or every save reads as tampered.
            utf8.Add(HASH_SALT);

            json += POST_KEY + Convert.ToBase64String(sha.ComputeHash(utf8.ToArray()));
            return json;
        }

        static void CompressToFile(string _data)
        {
            var fs = File.OpenWrite("save.json.gz");
            using (GZipStream gs = new GZipStream(fs, CompressionMode.Compress))
            {
                try
                {
                    byte[] byteData = Encoding.UTF8.GetBytes(_data);
                    gs.Write(byteData, 0, byteData.Length);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }

        public static string Load(out bool _tampered)
        {
            var json = PlayerPrefs.GetString(SAVEGAME_KEY);
            try
            {
                // A decompression failure keeps the raw string and continues.
                json = CompressionUtil.DecompressFromBase64(json);
            }
            catch (Exception)
            {
                //eat it. Not base64: assume save is old non-compressed save
            }

            _tampered = ProcessTamperProtection(ref json);

            return json;
        }

        public static string Load(string _saveBase64, out bool _tampered)
        {
            // Unlike the stored-save overload, this one lets decompression errors propagate to the
            // caller.
            string resultString = CompressionUtil.DecompressFromBase64(_saveBase64);
            _tampered = ProcessTamperProtection(ref resultString);
            return resultString;
        }

        // Hell on Earth:
        static bool ProcessTamperProtection(ref string _save)
        {
            //check if there's a hash to check
            var searchStart = Math.Max(0, _save.Length - 200);
            // Only the last 200 characters are searched, which covers the marker plus the
            // 28-character Base64 of a 20-byte SHA-1. For a 1000-character save, the search starts
            // at index 800.
            var postIndex = _save.IndexOf(POST_KEY, searchStart, _save.Length - searchStart, StringComparison.Ordinal);
            // The check is > 0, so a marker at index 0 is treated as no hash.
            if (postIndex > 0)
            {
                string postString = _save.Substring(postIndex + POST_KEY.Length);
                var storedHash = Convert.FromBase64String(postString);
                _save = _save.Substring(0, postIndex);

                var sha = SHA1.Create();

                var utf8 = Encoding.UTF8.GetBytes(_save).ToList();
                utf8.Add(HASH_SALT);
                var computedHash = sha.ComputeHash(utf8.ToArray());
                // The hashes are compared byte by byte only when their lengths match; differing
                // lengths count as tampered.
                var sameArrays = storedHash.Length == computedHash.Length;
                if (sameArrays)
                {
                    for (int i = 0; i < storedHash.Length; i++)
                    {
                        if (storedHash[i] != computedHash[i])
                        {
                            sameArrays = false;
                            break;
                        }
                    }
                }

                Debug.Log("Save tampered " + (!sameArrays));
                return !sameArrays;
            }

            Debug.Log("hash missing");
            return false;
        }

        public static void Delete()
        {
            // Removes only the PlayerPrefs key, and unlike WipeSave flushes PlayerPrefs at once.
            PlayerPrefs.DeleteKey(SAVEGAME_KEY);
            PlayerPrefs.Save();
        }

        const string POST_KEY = "!###!";
    }
}
