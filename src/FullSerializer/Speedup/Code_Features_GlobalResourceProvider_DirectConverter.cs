/*
 * Converts Code.Features.GlobalResourceProvider, which has no members at all. The version table is
 * empty, DoSerialize writes no keys, and DoDeserialize reads none.
 */
using System;
using System.Collections.Generic;

namespace FullSerializer.Speedup {
public class Code_Features_GlobalResourceProvider_DirectConverter : fsDirectConverter<Code.Features.GlobalResourceProvider>, fsIAotConverter {
    fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
        IsConstructorPublic = true,
        Members = new fsAotVersionInfo.Member[] {
        }
    };

    public Code_Features_GlobalResourceProvider_DirectConverter() {
    }

    fsAotVersionInfo fsIAotConverter.VersionInfo {
        get { return _versionInfo; }
    }


    /// <summary>
    /// Always succeeds and adds nothing to serialized, so this converter contributes no keys to the
    /// JSON object.
    /// </summary>
    protected override fsResult DoSerialize(Code.Features.GlobalResourceProvider model, Dictionary<string, fsData> serialized) {
        fsResult result = fsResult.Success;

        return result;
    }

    /// <summary>
    /// Touches neither data nor model, so an instance keeps whatever state its constructor gave it
    /// in CreateInstance.
    /// </summary>
    protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.GlobalResourceProvider model) {
        fsResult result = fsResult.Success;

        return result;
    }

    public override object CreateInstance(fsData data, Type storageType) {
        return new Code.Features.GlobalResourceProvider();
    }
}
}
