/*
 * Shared UI resources: button colours, the Names list whose member names serve as Resources paths,
 * and ResourceType extensions that return an icon sprite or a TextMeshPro inline icon. Sprites are
 * loaded on first request from SpriteRenderer prefabs and cached by type value.
 */
using System;
using Code.Features;
using UnityEngine;

namespace Code
{
    public static class Res
    {
        /// <summary>
        /// Channels are written on a 0–255 scale and divided by 255; for example, 125 / 255 ≈ 0.49
        /// red.
        /// </summary>
        public static readonly Color GREEN_BUTTON_COLOR = new Color(125 / 255f, 222 / 255f, 41 / 255f);
        public static readonly Color BLUE_BUTTON_COLOR = new Color(69 / 255f, 189 / 255f, 222 / 255f);
        public static readonly Color RED_BUTTON_COLOR = new Color(140 / 255f, 20 / 255f, 0 / 255f);

        static Sprite[] s_spriteCache;

        /// <param name="_type">
        /// Sprite to resource type for UI purposes
        /// </param>
        public static Sprite ResTypeToSprite(this ResourceType _type)
        {
            if (s_spriteCache == null)
            {
                // The cache has one slot per Names member (16) and is indexed by the resource
                // type's integer value.
                s_spriteCache = new Sprite[(int)Names.Count];
            }
            // Only a null slot triggers a load, so a prefab whose sprite is null is loaded again
            // on every call.
            if (s_spriteCache[(int)_type] == null)
            {
                var spriteResource = GetSpriteResource(_type);
                s_spriteCache[(int)_type] = spriteResource;
                return spriteResource;
            }
            return s_spriteCache[(int)_type];
        }
        
        static Sprite GetSpriteResource(ResourceType _type)
        {
            //using sprite renderer for backwards compatibility
            switch (_type)
            {
                case ResourceType.Food:
                    // The path is the Names member's text, so renaming a member changes what
                    // Resources.Load looks for.
                    return Resources.Load<SpriteRenderer>(Res.Names.CornFoodSpritePrefab.ToString()).sprite;
                case ResourceType.Wood:
                    return Resources.Load<SpriteRenderer>(Res.Names.LogSpritePrefab.ToString()).sprite;
                case ResourceType.Science:
                    return Resources.Load<SpriteRenderer>(Res.Names.ScienceSpritePrefab.ToString()).sprite;
                case ResourceType.Fruit:
                    // Fruit loads the same prefab as Food and so shows the same sprite.
                    return Resources.Load<SpriteRenderer>(Res.Names.CornFoodSpritePrefab.ToString()).sprite;
                default:
                    throw new ArgumentOutOfRangeException(nameof(_type));
            }
        }

        /// <param name="_type">
        /// Returns resource icon in the form of text replace string for TextMeshPro
        /// </param>
        public static string ResTypeToTmPro(this ResourceType _type)
        {
            switch (_type)
            {
                case ResourceType.Food:
                    // TextMeshPro resolves these sprite tags by name in the text's sprite asset.
                    return "<sprite name=\"food\">";
                case ResourceType.Wood:
                    return "<sprite name=\"wood\">";
                case ResourceType.Science:
                    return "<sprite name=\"science\">";
                case ResourceType.Fruit:
                    // Fruit returns plain bracketed text instead of a sprite tag, and Count
                    // returns an empty string; any other value throws.
                    return "[apple]";
                case ResourceType.Count:
                    return string.Empty;
                default:
                    throw new ArgumentOutOfRangeException(nameof(_type));
            }
        }

        public enum Names
        {
            HexCellPrefab3D,
            HexCellSelectionPrefab,
            CornFoodSpritePrefab,
            LogSpritePrefab,
            ResourceCollectorPrefab,
            SettlableIconPrefab,
            BuildableIconPrefab,
            UpgradableIconPrefab,
            ClaimButtonPrefab,
            CellStatePrefab,
            ResourceLinkButtonPrefab,
            ResourceTransferViewPrefab,
            ScienceSpritePrefab,
            CellLevelPrefab,
            InitialMapData,
            BalanceData,
            /// <summary>
            /// Because Count stays last, its value equals the number of members before it.
            /// </summary>
            Count
        }
    }
}
