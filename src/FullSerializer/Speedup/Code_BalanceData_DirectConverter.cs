/*
 * Converts the top-level Code.BalanceData record, with its balance tables and tuning values, to
 * and from one JSON object with ten keys. The tables carry nested types such as BuildCostInfo,
 * ResourceConverterInfo and CostStepTable. No override converter is given, so the serializer
 * resolves each of these by type and one call here walks the whole tree. CreateInstance supplies
 * an empty BalanceData, DoDeserialize then replaces every field in turn, and DoSerialize writes
 * the same ten keys.
 */
using System;
using System.Collections.Generic;

namespace FullSerializer.Speedup {
public class Code_BalanceData_DirectConverter : fsDirectConverter<Code.BalanceData>, fsIAotConverter {
    /// <summary>
    /// Most tables are keyed by Code.Features.BuildingType; only BuildingSustenanceBaseTable is a
    /// plain list of lists. Storage types are full type-name strings, so renaming or retyping a
    /// field means changing its entry here as well as both methods below.
    /// </summary>
    fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
        IsConstructorPublic = true,
        Members = new fsAotVersionInfo.Member[] {
            new fsAotVersionInfo.Member() { MemberName = "BuildCostBaseTable", JsonName = "BuildCostBaseTable", StorageType = "System.Collections.Generic.Dictionary<Code.Features.BuildingType,System.Collections.Generic.List<Code.BalanceData.BuildCostInfo>>" },
            new fsAotVersionInfo.Member() { MemberName = "BuildingProductionBaseTable", JsonName = "BuildingProductionBaseTable", StorageType = "System.Collections.Generic.Dictionary<Code.Features.BuildingType,System.Collections.Generic.List<double>>" },
            new fsAotVersionInfo.Member() { MemberName = "BuildingSustenanceBaseTable", JsonName = "BuildingSustenanceBaseTable", StorageType = "System.Collections.Generic.List<System.Collections.Generic.List<double>>" },
            new fsAotVersionInfo.Member() { MemberName = "ResourceConverterTable", JsonName = "ResourceConverterTable", StorageType = "System.Collections.Generic.Dictionary<Code.Features.BuildingType,Code.BalanceData.ResourceConverterInfo>" },
            new fsAotVersionInfo.Member() { MemberName = "BuildamountCostSteptable", JsonName = "BuildamountCostSteptable", StorageType = "System.Collections.Generic.Dictionary<Code.Features.BuildingType,Code.BalanceData.CostStepTable>" },
            new fsAotVersionInfo.Member() { MemberName = "ProductionTimerTable", JsonName = "ProductionTimerTable", StorageType = "System.Collections.Generic.Dictionary<Code.Features.BuildingType,float>" },
            new fsAotVersionInfo.Member() { MemberName = "MaxTransferDistance", JsonName = "MaxTransferDistance", StorageType = "int" },
            new fsAotVersionInfo.Member() { MemberName = "ResourceCollectorLoadTime", JsonName = "ResourceCollectorLoadTime", StorageType = "float" },
            new fsAotVersionInfo.Member() { MemberName = "ResourceCollectorUnloadTime", JsonName = "ResourceCollectorUnloadTime", StorageType = "float" },
            new fsAotVersionInfo.Member() { MemberName = "ResourceCollectorTargetCellMinimumFillRatio", JsonName = "ResourceCollectorTargetCellMinimumFillRatio", StorageType = "float" },
        }
    };

    public Code_BalanceData_DirectConverter() {
    }

    fsAotVersionInfo fsIAotConverter.VersionInfo {
        get { return _versionInfo; }
    }


    /// <summary>
    /// Writes all ten keys regardless of individual failures. result gathers every member's
    /// outcome, so the caller sees one combined success or failure.
    /// </summary>
    protected override fsResult DoSerialize(Code.BalanceData model, Dictionary<string, fsData> serialized) {
        fsResult result = fsResult.Success;

        // Null as the second argument means no override converter. The serializer picks one from
        // the member's declared type, here a dictionary whose values are lists of BuildCostInfo.
        result += SerializeMember(serialized, null, "BuildCostBaseTable", model.BuildCostBaseTable);
        result += SerializeMember(serialized, null, "BuildingProductionBaseTable", model.BuildingProductionBaseTable);
        result += SerializeMember(serialized, null, "BuildingSustenanceBaseTable", model.BuildingSustenanceBaseTable);
        result += SerializeMember(serialized, null, "ResourceConverterTable", model.ResourceConverterTable);
        result += SerializeMember(serialized, null, "BuildamountCostSteptable", model.BuildamountCostSteptable);
        result += SerializeMember(serialized, null, "ProductionTimerTable", model.ProductionTimerTable);
        // The last four members are plain int and float values, written as JSON numbers.
        result += SerializeMember(serialized, null, "MaxTransferDistance", model.MaxTransferDistance);
        result += SerializeMember(serialized, null, "ResourceCollectorLoadTime", model.ResourceCollectorLoadTime);
        result += SerializeMember(serialized, null, "ResourceCollectorUnloadTime", model.ResourceCollectorUnloadTime);
        result += SerializeMember(serialized, null, "ResourceCollectorTargetCellMinimumFillRatio", model.ResourceCollectorTargetCellMinimumFillRatio);
        return result;
    }

    /// <summary>
    /// Fills the instance key by key. Each member is read separately, so a missing or malformed key
    /// affects only that field and adds a failure to result.
    /// </summary>
    protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.BalanceData model) {
        fsResult result = fsResult.Success;

        // Each t variable takes its type from the model field, but its starting value is thrown
        // away because DeserializeMember must assign the out argument.
        var t1 = model.BuildCostBaseTable;
        result += DeserializeMember(data, null, "BuildCostBaseTable", out t1);
        model.BuildCostBaseTable = t1;

        var t2 = model.BuildingProductionBaseTable;
        result += DeserializeMember(data, null, "BuildingProductionBaseTable", out t2);
        model.BuildingProductionBaseTable = t2;

        var t3 = model.BuildingSustenanceBaseTable;
        result += DeserializeMember(data, null, "BuildingSustenanceBaseTable", out t3);
        model.BuildingSustenanceBaseTable = t3;

        var t4 = model.ResourceConverterTable;
        result += DeserializeMember(data, null, "ResourceConverterTable", out t4);
        model.ResourceConverterTable = t4;

        var t5 = model.BuildamountCostSteptable;
        result += DeserializeMember(data, null, "BuildamountCostSteptable", out t5);
        model.BuildamountCostSteptable = t5;

        var t6 = model.ProductionTimerTable;
        result += DeserializeMember(data, null, "ProductionTimerTable", out t6);
        model.ProductionTimerTable = t6;

        // If MaxTransferDistance is absent, DeserializeMember still sets t7 and the next line
        // overwrites the field. A partial JSON object therefore leaves the field at the value
        // DeserializeMember gives, not the one the constructor set.
        var t7 = model.MaxTransferDistance;
        result += DeserializeMember(data, null, "MaxTransferDistance", out t7);
        model.MaxTransferDistance = t7;

        var t8 = model.ResourceCollectorLoadTime;
        result += DeserializeMember(data, null, "ResourceCollectorLoadTime", out t8);
        model.ResourceCollectorLoadTime = t8;

        var t9 = model.ResourceCollectorUnloadTime;
        result += DeserializeMember(data, null, "ResourceCollectorUnloadTime", out t9);
        model.ResourceCollectorUnloadTime = t9;

        var t10 = model.ResourceCollectorTargetCellMinimumFillRatio;
        result += DeserializeMember(data, null, "ResourceCollectorTargetCellMinimumFillRatio", out t10);
        model.ResourceCollectorTargetCellMinimumFillRatio = t10;
        return result;
    }

    /// <summary>
    /// Ignores data and storageType and uses the public parameterless constructor. Every field is
    /// then overwritten by DoDeserialize.
    /// </summary>
    public override object CreateInstance(fsData data, Type storageType) {
        return new Code.BalanceData();
    }
}
}
