/*
 * Converts Code.Features.GlobalProductionBoost to and from a three-key JSON object. The keys hold
 * a float Multiplier, a BuildingType and a ResourceType. DoSerialize and DoDeserialize handle the
 * keys in the same order. Each member succeeds or fails on its own, and result carries the
 * combined outcome.
 */
using System;
using System.Collections.Generic;

namespace FullSerializer.Speedup {
public class Code_Features_GlobalProductionBoost_DirectConverter : fsDirectConverter<Code.Features.GlobalProductionBoost>, fsIAotConverter {
    /// <summary>
    /// One entry per key below. The members BuildingType and ResourceType share their names with
    /// their types, so the JSON key BuildingType holds a Code.Features.BuildingType value.
    /// </summary>
    fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
        IsConstructorPublic = true,
        Members = new fsAotVersionInfo.Member[] {
            new fsAotVersionInfo.Member() { MemberName = "Multiplier", JsonName = "Multiplier", StorageType = "float" },
            new fsAotVersionInfo.Member() { MemberName = "BuildingType", JsonName = "BuildingType", StorageType = "Code.Features.BuildingType" },
            new fsAotVersionInfo.Member() { MemberName = "ResourceType", JsonName = "ResourceType", StorageType = "Code.Features.ResourceType" },
        }
    };

    public Code_Features_GlobalProductionBoost_DirectConverter() {
    }

    fsAotVersionInfo fsIAotConverter.VersionInfo {
        get { return _versionInfo; }
    }


    protected override fsResult DoSerialize(Code.Features.GlobalProductionBoost model, Dictionary<string, fsData> serialized) {
        fsResult result = fsResult.Success;

        // Multiplier is written first, but a failure here does not stop BuildingType and
        // ResourceType from being written.
        result += SerializeMember(serialized, null, "Multiplier", model.Multiplier);
        result += SerializeMember(serialized, null, "BuildingType", model.BuildingType);
        result += SerializeMember(serialized, null, "ResourceType", model.ResourceType);
        return result;
    }

    protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.GlobalProductionBoost model) {
        fsResult result = fsResult.Success;

        // If Multiplier is missing, the field still takes the value DeserializeMember assigns to
        // t1, not the constructor's, and the other two keys are read as usual.
        var t1 = model.Multiplier;
        result += DeserializeMember(data, null, "Multiplier", out t1);
        model.Multiplier = t1;

        var t2 = model.BuildingType;
        result += DeserializeMember(data, null, "BuildingType", out t2);
        model.BuildingType = t2;

        var t3 = model.ResourceType;
        result += DeserializeMember(data, null, "ResourceType", out t3);
        model.ResourceType = t3;
        return result;
    }

    /// <summary>
    /// Always builds a fresh GlobalProductionBoost with the public constructor, ignoring data and
    /// storageType.
    /// </summary>
    public override object CreateInstance(fsData data, Type storageType) {
        return new Code.Features.GlobalProductionBoost();
    }
}
}
