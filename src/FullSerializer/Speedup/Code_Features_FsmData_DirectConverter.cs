/*
 * Converts Code.Features.FsmData to and from a JSON object with State and Type keys. Their values
 * are of types FsmData.FsmState and FsmData.FsmType, both nested in FsmData.
 */
using System;
using System.Collections.Generic;

namespace FullSerializer.Speedup {
public class Code_Features_FsmData_DirectConverter : fsDirectConverter<Code.Features.FsmData>, fsIAotConverter {
    /// <summary>
    /// Nested types appear in the storage strings with a dot, as in FsmData.FsmState, so moving or
    /// renaming them means updating these strings too.
    /// </summary>
    fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
        IsConstructorPublic = true,
        Members = new fsAotVersionInfo.Member[] {
            new fsAotVersionInfo.Member() { MemberName = "State", JsonName = "State", StorageType = "Code.Features.FsmData.FsmState" },
            new fsAotVersionInfo.Member() { MemberName = "Type", JsonName = "Type", StorageType = "Code.Features.FsmData.FsmType" },
        }
    };

    public Code_Features_FsmData_DirectConverter() {
    }

    fsAotVersionInfo fsIAotConverter.VersionInfo {
        get { return _versionInfo; }
    }


    protected override fsResult DoSerialize(Code.Features.FsmData model, Dictionary<string, fsData> serialized) {
        fsResult result = fsResult.Success;

        result += SerializeMember(serialized, null, "State", model.State);
        result += SerializeMember(serialized, null, "Type", model.Type);
        return result;
    }

    protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.FsmData model) {
        fsResult result = fsResult.Success;

        // State is read before Type, but each uses its own key, so neither read depends on the
        // other; both outcomes go into result.
        var t1 = model.State;
        result += DeserializeMember(data, null, "State", out t1);
        model.State = t1;

        var t2 = model.Type;
        result += DeserializeMember(data, null, "Type", out t2);
        model.Type = t2;
        return result;
    }

    public override object CreateInstance(fsData data, Type storageType) {
        return new Code.Features.FsmData();
    }
}
}
