/*
 * Converts Code.Features.CurrentTime to and from a JSON object whose only key, Time, holds a
 * float.
 */
using System;
using System.Collections.Generic;

namespace FullSerializer.Speedup {
public class Code_Features_CurrentTime_DirectConverter : fsDirectConverter<Code.Features.CurrentTime>, fsIAotConverter {
    fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
        IsConstructorPublic = true,
        Members = new fsAotVersionInfo.Member[] {
            new fsAotVersionInfo.Member() { MemberName = "Time", JsonName = "Time", StorageType = "float" },
        }
    };

    public Code_Features_CurrentTime_DirectConverter() {
    }

    fsAotVersionInfo fsIAotConverter.VersionInfo {
        get { return _versionInfo; }
    }


    protected override fsResult DoSerialize(Code.Features.CurrentTime model, Dictionary<string, fsData> serialized) {
        fsResult result = fsResult.Success;

        result += SerializeMember(serialized, null, "Time", model.Time);
        return result;
    }

    protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.CurrentTime model) {
        fsResult result = fsResult.Success;

        // Time is always replaced by the value DeserializeMember assigns to t1; a failed or
        // missing read is reported through result.
        var t1 = model.Time;
        result += DeserializeMember(data, null, "Time", out t1);
        model.Time = t1;
        return result;
    }

    /// <summary>
    /// Ignores data and storageType, so every CurrentTime starts from its parameterless constructor
    /// before Time is set.
    /// </summary>
    public override object CreateInstance(fsData data, Type storageType) {
        return new Code.Features.CurrentTime();
    }
}
}
