using Code.Features;
using Code.Lib;
using UnityEngine;

namespace Code
{
    /// <summary>
    /// Built-in game data. The initial map is read once from the Resources text asset
    /// "InitialMapData" (a serialized MapResourceFileData). It lives in namespace Code because
    /// Code.Tools.GameData is the namespace of the InitialMap helper.
    /// </summary>
    public static class GameData
    {
        static MapResourceFileData s_initialMap;

        public static MapResourceFileData InitialMap
        {
            get
            {
                if (s_initialMap == null)
                {
                    var text = Resources.Load<TextAsset>(Res.Names.InitialMapData.ToString()).text;
                    s_initialMap = StringSerializationApi.Deserialize<MapResourceFileData>(text);
                }

                return s_initialMap;
            }
        }
    }
}
