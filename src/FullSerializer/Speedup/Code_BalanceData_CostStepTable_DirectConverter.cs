/*
 * Converts Code.BalanceData.CostStepTable to and from a JSON object holding only the Cost key, a
 * list of lists of doubles. The list converter writes this as nested arrays, e.g. [[1.5, 2], [3]].
 */
using System;
using System.Collections.Generic;

namespace FullSerializer.Speedup {
public class Code_BalanceData_CostStepTable_DirectConverter : fsDirectConverter<Code.BalanceData.CostStepTable>, fsIAotConverter {
    fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
        IsConstructorPublic = true,
        Members = new fsAotVersionInfo.Member[] {
            new fsAotVersionInfo.Member() { MemberName = "Cost", JsonName = "Cost", StorageType = "System.Collections.Generic.List<System.Collections.Generic.List<double>>" },
        }
    };

    public Code_BalanceData_CostStepTable_DirectConverter() {
    }

    fsAotVersionInfo fsIAotConverter.VersionInfo {
        get { return _versionInfo; }
    }


    protected override fsResult DoSerialize(Code.BalanceData.CostStepTable model, Dictionary<string, fsData> serialized) {
        fsResult result = fsResult.Success;

        result += SerializeMember(serialized, null, "Cost", model.Cost);
        return result;
    }

    protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.BalanceData.CostStepTable model) {
        fsResult result = fsResult.Success;

        // DeserializeMember never sees the old list, so model.Cost is replaced by the list it
        // builds. Entries the constructor put there are not kept, even when the Cost key is
        // missing.
        var t1 = model.Cost;
        result += DeserializeMember(data, null, "Cost", out t1);
        model.Cost = t1;
        return result;
    }

    public override object CreateInstance(fsData data, Type storageType) {
        return new Code.BalanceData.CostStepTable();
    }
}
}
