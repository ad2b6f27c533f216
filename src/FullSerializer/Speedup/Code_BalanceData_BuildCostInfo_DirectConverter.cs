/*
 * Converts Code.BalanceData.BuildCostInfo to and from a JSON object without reflection. The object
 * has five keys: BaseCost, StartLevel, AmountPower, AmountFactor and LevelupPower. FullSerializer
 * calls CreateInstance for a blank object and then DoDeserialize to fill it, or calls DoSerialize
 * to write an existing one. _versionInfo lists the same five members with their stored types.
 */
using System;
using System.Collections.Generic;

namespace FullSerializer.Speedup {
public class Code_BalanceData_BuildCostInfo_DirectConverter : fsDirectConverter<Code.BalanceData.BuildCostInfo>, fsIAotConverter {
    /// <summary>
    /// Member names, JSON keys and storage types here must stay in step with the string keys used
    /// in DoSerialize and DoDeserialize. A field left out of all three is neither written nor read.
    /// </summary>
    fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
        IsConstructorPublic = true,
        Members = new fsAotVersionInfo.Member[] {
            new fsAotVersionInfo.Member() { MemberName = "BaseCost", JsonName = "BaseCost", StorageType = "double" },
            new fsAotVersionInfo.Member() { MemberName = "StartLevel", JsonName = "StartLevel", StorageType = "int" },
            new fsAotVersionInfo.Member() { MemberName = "AmountPower", JsonName = "AmountPower", StorageType = "float" },
            new fsAotVersionInfo.Member() { MemberName = "AmountFactor", JsonName = "AmountFactor", StorageType = "float" },
            new fsAotVersionInfo.Member() { MemberName = "LevelupPower", JsonName = "LevelupPower", StorageType = "float" },
        }
    };

    public Code_BalanceData_BuildCostInfo_DirectConverter() {
    }

    fsAotVersionInfo fsIAotConverter.VersionInfo {
        get { return _versionInfo; }
    }


    protected override fsResult DoSerialize(Code.BalanceData.BuildCostInfo model, Dictionary<string, fsData> serialized) {
        fsResult result = fsResult.Success;

        // Every member is written even when an earlier one fails. Each outcome is added into
        // result, so one bad member marks the whole call as failed without dropping the rest.
        result += SerializeMember(serialized, null, "BaseCost", model.BaseCost);
        result += SerializeMember(serialized, null, "StartLevel", model.StartLevel);
        result += SerializeMember(serialized, null, "AmountPower", model.AmountPower);
        result += SerializeMember(serialized, null, "AmountFactor", model.AmountFactor);
        result += SerializeMember(serialized, null, "LevelupPower", model.LevelupPower);
        return result;
    }

    protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.BalanceData.BuildCostInfo model) {
        fsResult result = fsResult.Success;

        // t1 only fixes the variable's type, because DeserializeMember must assign an out argument
        // before it can read it. model.BaseCost is always replaced: if the JSON lacks BaseCost,
        // the field still takes the value DeserializeMember gives, while StartLevel and the other
        // keys are read normally.
        var t1 = model.BaseCost;
        result += DeserializeMember(data, null, "BaseCost", out t1);
        model.BaseCost = t1;

        var t2 = model.StartLevel;
        result += DeserializeMember(data, null, "StartLevel", out t2);
        model.StartLevel = t2;

        var t3 = model.AmountPower;
        result += DeserializeMember(data, null, "AmountPower", out t3);
        model.AmountPower = t3;

        var t4 = model.AmountFactor;
        result += DeserializeMember(data, null, "AmountFactor", out t4);
        model.AmountFactor = t4;

        var t5 = model.LevelupPower;
        result += DeserializeMember(data, null, "LevelupPower", out t5);
        model.LevelupPower = t5;
        return result;
    }

    /// <summary>
    /// Ignores data and storageType and always uses the public parameterless constructor, which
    /// matches IsConstructorPublic in _versionInfo.
    /// </summary>
    public override object CreateInstance(fsData data, Type storageType) {
        return new Code.BalanceData.BuildCostInfo();
    }
}
}
