/*
 * Converts Code.Features.GridMove.GridMoverDestination to and from a JSON object with one key,
 * Destination, holding a Gamelogic.Grids2.GridPoint2.
 */
using System;
using System.Collections.Generic;

namespace FullSerializer.Speedup {
public class Code_Features_GridMove_GridMoverDestination_DirectConverter : fsDirectConverter<Code.Features.GridMove.GridMoverDestination>, fsIAotConverter {
    /// <summary>
    /// GridPoint2 is passed on with no override converter, so its JSON form is whatever the
    /// serializer uses for that type.
    /// </summary>
    fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
        IsConstructorPublic = true,
        Members = new fsAotVersionInfo.Member[] {
            new fsAotVersionInfo.Member() { MemberName = "Destination", JsonName = "Destination", StorageType = "Gamelogic.Grids2.GridPoint2" },
        }
    };

    public Code_Features_GridMove_GridMoverDestination_DirectConverter() {
    }

    fsAotVersionInfo fsIAotConverter.VersionInfo {
        get { return _versionInfo; }
    }


    protected override fsResult DoSerialize(Code.Features.GridMove.GridMoverDestination model, Dictionary<string, fsData> serialized) {
        fsResult result = fsResult.Success;

        result += SerializeMember(serialized, null, "Destination", model.Destination);
        return result;
    }

    protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.GridMove.GridMoverDestination model) {
        fsResult result = fsResult.Success;

        // Destination is replaced by the point DeserializeMember assigns to t1, whether or not the
        // key was present; failures are recorded in result.
        var t1 = model.Destination;
        result += DeserializeMember(data, null, "Destination", out t1);
        model.Destination = t1;
        return result;
    }

    public override object CreateInstance(fsData data, Type storageType) {
        return new Code.Features.GridMove.GridMoverDestination();
    }
}
}
