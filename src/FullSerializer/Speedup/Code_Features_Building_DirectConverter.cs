/*
 * Converts Code.Features.Building to and from a JSON object with one key, Data, which holds its
 * Code.Features.BuildingType. CreateInstance makes a blank Building, and DoDeserialize then sets
 * Data.
 */
using System;
using System.Collections.Generic;

namespace FullSerializer.Speedup {
public class Code_Features_Building_DirectConverter : fsDirectConverter<Code.Features.Building>, fsIAotConverter {
    fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
        IsConstructorPublic = true,
        Members = new fsAotVersionInfo.Member[] {
            new fsAotVersionInfo.Member() { MemberName = "Data", JsonName = "Data", StorageType = "Code.Features.BuildingType" },
        }
    };

    public Code_Features_Building_DirectConverter() {
    }

    fsAotVersionInfo fsIAotConverter.VersionInfo {
        get { return _versionInfo; }
    }


    protected override fsResult DoSerialize(Code.Features.Building model, Dictionary<string, fsData> serialized) {
        fsResult result = fsResult.Success;

        result += SerializeMember(serialized, null, "Data", model.Data);
        return result;
    }

    protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.Building model) {
        fsResult result = fsResult.Success;

        // t1 only carries the field's type; the out call assigns it. model.Data takes that value
        // whether or not Data was present, and any failure is returned in result.
        var t1 = model.Data;
        result += DeserializeMember(data, null, "Data", out t1);
        model.Data = t1;
        return result;
    }

    public override object CreateInstance(fsData data, Type storageType) {
        return new Code.Features.Building();
    }
}
}
