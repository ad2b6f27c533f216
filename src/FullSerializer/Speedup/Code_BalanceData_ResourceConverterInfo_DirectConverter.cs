/*
 * Converts Code.BalanceData.ResourceConverterInfo to and from a two-key JSON object. The keys are
 * BaseBatchIn, a list of doubles, and Source, a Code.Features.BuildingType. Values of
 * BalanceData's ResourceConverterTable have this type.
 */
using System;
using System.Collections.Generic;

namespace FullSerializer.Speedup {
public class Code_BalanceData_ResourceConverterInfo_DirectConverter : fsDirectConverter<Code.BalanceData.ResourceConverterInfo>, fsIAotConverter {
    fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
        IsConstructorPublic = true,
        Members = new fsAotVersionInfo.Member[] {
            new fsAotVersionInfo.Member() { MemberName = "BaseBatchIn", JsonName = "BaseBatchIn", StorageType = "System.Collections.Generic.List<double>" },
            new fsAotVersionInfo.Member() { MemberName = "Source", JsonName = "Source", StorageType = "Code.Features.BuildingType" },
        }
    };

    public Code_BalanceData_ResourceConverterInfo_DirectConverter() {
    }

    fsAotVersionInfo fsIAotConverter.VersionInfo {
        get { return _versionInfo; }
    }


    protected override fsResult DoSerialize(Code.BalanceData.ResourceConverterInfo model, Dictionary<string, fsData> serialized) {
        fsResult result = fsResult.Success;

        result += SerializeMember(serialized, null, "BaseBatchIn", model.BaseBatchIn);
        result += SerializeMember(serialized, null, "Source", model.Source);
        return result;
    }

    protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.BalanceData.ResourceConverterInfo model) {
        fsResult result = fsResult.Success;

        // The list read from BaseBatchIn replaces the model's list outright rather than being
        // appended to it.
        var t1 = model.BaseBatchIn;
        result += DeserializeMember(data, null, "BaseBatchIn", out t1);
        model.BaseBatchIn = t1;

        // Source is resolved with the serializer's converter for Code.Features.BuildingType. The
        // value read replaces the field even when the key is absent, and any failure joins result.
        var t2 = model.Source;
        result += DeserializeMember(data, null, "Source", out t2);
        model.Source = t2;
        return result;
    }

    public override object CreateInstance(fsData data, Type storageType) {
        return new Code.BalanceData.ResourceConverterInfo();
    }
}
}
