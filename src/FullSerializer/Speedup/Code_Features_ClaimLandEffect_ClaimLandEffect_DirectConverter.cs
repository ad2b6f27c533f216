/*
 * Converts Code.Features.ClaimLandEffect.ClaimLandEffect to and from a JSON object with two keys:
 * UnlocksTerrain, a list of TerrainType, and UnlocksBuilding, a list of BuildingType. The two
 * lists are written and read independently, so a failure in one is reported in result without
 * skipping the other.
 */
using System;
using System.Collections.Generic;

namespace FullSerializer.Speedup {
public class Code_Features_ClaimLandEffect_ClaimLandEffect_DirectConverter : fsDirectConverter<Code.Features.ClaimLandEffect.ClaimLandEffect>, fsIAotConverter {
    /// <summary>
    /// Both members are lists; the storage-type strings spell out the generic list types in full
    /// and must change if either field's type does.
    /// </summary>
    fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
        IsConstructorPublic = true,
        Members = new fsAotVersionInfo.Member[] {
            new fsAotVersionInfo.Member() { MemberName = "UnlocksTerrain", JsonName = "UnlocksTerrain", StorageType = "System.Collections.Generic.List<Code.Features.TerrainType>" },
            new fsAotVersionInfo.Member() { MemberName = "UnlocksBuilding", JsonName = "UnlocksBuilding", StorageType = "System.Collections.Generic.List<Code.Features.BuildingType>" },
        }
    };

    public Code_Features_ClaimLandEffect_ClaimLandEffect_DirectConverter() {
    }

    fsAotVersionInfo fsIAotConverter.VersionInfo {
        get { return _versionInfo; }
    }


    protected override fsResult DoSerialize(Code.Features.ClaimLandEffect.ClaimLandEffect model, Dictionary<string, fsData> serialized) {
        fsResult result = fsResult.Success;

        result += SerializeMember(serialized, null, "UnlocksTerrain", model.UnlocksTerrain);
        result += SerializeMember(serialized, null, "UnlocksBuilding", model.UnlocksBuilding);
        return result;
    }

    protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.ClaimLandEffect.ClaimLandEffect model) {
        fsResult result = fsResult.Success;

        // Each read replaces the model's list with a new one from DeserializeMember instead of
        // adding to it. For example, a constructor list of two terrains is dropped when the JSON
        // holds three.
        var t1 = model.UnlocksTerrain;
        result += DeserializeMember(data, null, "UnlocksTerrain", out t1);
        model.UnlocksTerrain = t1;

        var t2 = model.UnlocksBuilding;
        result += DeserializeMember(data, null, "UnlocksBuilding", out t2);
        model.UnlocksBuilding = t2;
        return result;
    }

    public override object CreateInstance(fsData data, Type storageType) {
        return new Code.Features.ClaimLandEffect.ClaimLandEffect();
    }
}
}
