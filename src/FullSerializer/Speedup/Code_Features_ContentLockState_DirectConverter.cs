/*
 * Converts Code.Features.ContentLockState to and from a JSON object with LockState and
 * TerrainState keys. Each key holds a dictionary mapping BuildingType or TerrainType to a
 * ContentLock value. DoSerialize writes both dictionaries and DoDeserialize replaces both,
 * combining their results.
 */
using System;
using System.Collections.Generic;

namespace FullSerializer.Speedup {
public class Code_Features_ContentLockState_DirectConverter : fsDirectConverter<Code.Features.ContentLockState>, fsIAotConverter {
    /// <summary>
    /// The two dictionaries differ only in key type. Each storage-type string must name its key and
    /// value types exactly as they are declared on the model.
    /// </summary>
    fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
        IsConstructorPublic = true,
        Members = new fsAotVersionInfo.Member[] {
            new fsAotVersionInfo.Member() { MemberName = "LockState", JsonName = "LockState", StorageType = "System.Collections.Generic.Dictionary<Code.Features.BuildingType,Code.Features.ContentLock>" },
            new fsAotVersionInfo.Member() { MemberName = "TerrainState", JsonName = "TerrainState", StorageType = "System.Collections.Generic.Dictionary<Code.Features.TerrainType,Code.Features.ContentLock>" },
        }
    };

    public Code_Features_ContentLockState_DirectConverter() {
    }

    fsAotVersionInfo fsIAotConverter.VersionInfo {
        get { return _versionInfo; }
    }


    protected override fsResult DoSerialize(Code.Features.ContentLockState model, Dictionary<string, fsData> serialized) {
        fsResult result = fsResult.Success;

        result += SerializeMember(serialized, null, "LockState", model.LockState);
        result += SerializeMember(serialized, null, "TerrainState", model.TerrainState);
        return result;
    }

    protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.ContentLockState model) {
        fsResult result = fsResult.Success;

        // model.LockState is swapped for the dictionary DeserializeMember builds, so entries set
        // by the constructor are not merged with those read from JSON.
        var t1 = model.LockState;
        result += DeserializeMember(data, null, "LockState", out t1);
        model.LockState = t1;

        var t2 = model.TerrainState;
        result += DeserializeMember(data, null, "TerrainState", out t2);
        model.TerrainState = t2;
        return result;
    }

    public override object CreateInstance(fsData data, Type storageType) {
        return new Code.Features.ContentLockState();
    }
}
}
