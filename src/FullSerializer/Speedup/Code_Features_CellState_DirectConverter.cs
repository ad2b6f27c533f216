/*
 * Converts Code.Features.CellState to and from a JSON object with a single States key holding a
 * Code.Features.CellStates value.
 */
using System;
using System.Collections.Generic;

namespace FullSerializer.Speedup {
public class Code_Features_CellState_DirectConverter : fsDirectConverter<Code.Features.CellState>, fsIAotConverter {
    fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
        IsConstructorPublic = true,
        Members = new fsAotVersionInfo.Member[] {
            new fsAotVersionInfo.Member() { MemberName = "States", JsonName = "States", StorageType = "Code.Features.CellStates" },
        }
    };

    public Code_Features_CellState_DirectConverter() {
    }

    fsAotVersionInfo fsIAotConverter.VersionInfo {
        get { return _versionInfo; }
    }


    protected override fsResult DoSerialize(Code.Features.CellState model, Dictionary<string, fsData> serialized) {
        fsResult result = fsResult.Success;

        result += SerializeMember(serialized, null, "States", model.States);
        return result;
    }

    protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.CellState model) {
        fsResult result = fsResult.Success;

        // The model's old States value never reaches DeserializeMember. The assignment below
        // always overwrites it, and a failed read is reported through result.
        var t1 = model.States;
        result += DeserializeMember(data, null, "States", out t1);
        model.States = t1;
        return result;
    }

    /// <summary>
    /// Returns a new CellState from its public constructor without looking at data; States is set
    /// afterwards in DoDeserialize.
    /// </summary>
    public override object CreateInstance(fsData data, Type storageType) {
        return new Code.Features.CellState();
    }
}
}
