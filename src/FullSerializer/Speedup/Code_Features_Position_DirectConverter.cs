/*
 * Converts a Position to and from a JSON object whose one key, Pos, holds a UnityEngine.Vector3.
 * SerializeMember writes Pos into the dictionary. On reading, CreateInstance supplies a new
 * Position, and DoDeserialize overwrites its Pos through the ref model.
 */
using System;
using System.Collections.Generic;
using FullSerializer;
namespace FullSerializer.Speedup {
    /// <summary>
    /// <para>Direct converter for type Position.</para>
    /// <para>Speeds up serialization when using AOT.</para>
    /// </summary>
    public class Code_Features_Position_DirectConverter : fsDirectConverter<Code.Features.Position>, fsIAotConverter {
        /// <summary>
        /// A single-member description; the JsonName Pos is the same key the two methods below pass
        /// by string.
        /// </summary>
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
            IsConstructorPublic = true,
            Members = new fsAotVersionInfo.Member[] {
                new fsAotVersionInfo.Member() { MemberName = "Pos", JsonName = "Pos", StorageType = "UnityEngine.Vector3" }
            }
        };

        public Code_Features_Position_DirectConverter() {
        }

        fsAotVersionInfo fsIAotConverter.VersionInfo {
            get {
                return _versionInfo;
            }
        }

        protected override fsResult DoSerialize(Code.Features.Position model, Dictionary<string, fsData> serialized) {
            fsResult result = fsResult.Success;
            result += SerializeMember(serialized, null, "Pos", model.Pos);
            return result;
        }

        protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.Position model) {
            fsResult result = fsResult.Success;

            var tempPos = model.Pos;
            // DeserializeMember sets the local through out before it is stored back on the model,
            // and its outcome is added to result.
            result += DeserializeMember(data, null, "Pos", out tempPos);
            model.Pos = tempPos;

            return result;
        }


        public override object CreateInstance(fsData data, Type storageType) {
            return new Code.Features.Position();
        }

    }
}
