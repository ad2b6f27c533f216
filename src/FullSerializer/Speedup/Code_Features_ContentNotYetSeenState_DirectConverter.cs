/*
 * Converts Code.Features.ContentNotYetSeenState to and from JSON. It holds one dictionary from
 * BuildingType to bool, stored under the BuildingState key.
 */
using System;
using System.Collections.Generic;

namespace FullSerializer.Speedup {
public class Code_Features_ContentNotYetSeenState_DirectConverter : fsDirectConverter<Code.Features.ContentNotYetSeenState>, fsIAotConverter {
    fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
        IsConstructorPublic = true,
        Members = new fsAotVersionInfo.Member[] {
            new fsAotVersionInfo.Member() { MemberName = "BuildingState", JsonName = "BuildingState", StorageType = "System.Collections.Generic.Dictionary<Code.Features.BuildingType,bool>" },
        }
    };

    public Code_Features_ContentNotYetSeenState_DirectConverter() {
    }

    fsAotVersionInfo fsIAotConverter.VersionInfo {
        get { return _versionInfo; }
    }


    protected override fsResult DoSerialize(Code.Features.ContentNotYetSeenState model, Dictionary<string, fsData> serialized) {
        fsResult result = fsResult.Success;

        // Null leaves the choice of converter to the serializer, which handles the dictionary with
        // its BuildingType keys and bool values by their types.
        result += SerializeMember(serialized, null, "BuildingState", model.BuildingState);
        return result;
    }

    protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.ContentNotYetSeenState model) {
        fsResult result = fsResult.Success;

        // DeserializeMember never sees the out variable's starting value. The dictionary it
        // produces replaces the model's, so constructor entries are lost rather than merged.
        var t1 = model.BuildingState;
        result += DeserializeMember(data, null, "BuildingState", out t1);
        model.BuildingState = t1;
        return result;
    }

    public override object CreateInstance(fsData data, Type storageType) {
        return new Code.Features.ContentNotYetSeenState();
    }
}
}
