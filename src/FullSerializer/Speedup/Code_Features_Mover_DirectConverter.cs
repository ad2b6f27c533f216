/*
 * Converts a Mover to and from a JSON object with the single key MoveVector, which holds a
 * UnityEngine.Vector2. DoSerialize writes that key. For reading, CreateInstance makes a blank
 * Mover through its parameterless constructor, and DoDeserialize then copies the stored vector
 * onto it.
 */
using System;
using System.Collections.Generic;
using FullSerializer;
namespace FullSerializer.Speedup {
    /// <summary>
    /// <para>Direct converter for type Mover.</para>
    /// <para>Speeds up serialization when using AOT.</para>
    /// </summary>
    public class Code_Features_Mover_DirectConverter : fsDirectConverter<Code.Features.Mover>, fsIAotConverter {
        /// <summary>
        /// Lists MoveVector as the only member, with a matching JSON key, so the string keys used
        /// below must not drift from it.
        /// </summary>
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
            IsConstructorPublic = true,
            Members = new fsAotVersionInfo.Member[] {
                new fsAotVersionInfo.Member() { MemberName = "MoveVector", JsonName = "MoveVector", StorageType = "UnityEngine.Vector2" }
            }
        };

        public Code_Features_Mover_DirectConverter() {
        }

        fsAotVersionInfo fsIAotConverter.VersionInfo {
            get {
                return _versionInfo;
            }
        }

        protected override fsResult DoSerialize(Code.Features.Mover model, Dictionary<string, fsData> serialized) {
            fsResult result = fsResult.Success;
            result += SerializeMember(serialized, null, "MoveVector", model.MoveVector);
            return result;
        }

        protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.Mover model) {
            fsResult result = fsResult.Success;

            var tempMoveVector = model.MoveVector;
            // The value arrives through out into the local and is then assigned onto the model.
            // Errors merge into result rather than ending the call.
            result += DeserializeMember(data, null, "MoveVector", out tempMoveVector);
            model.MoveVector = tempMoveVector;

            return result;
        }


        public override object CreateInstance(fsData data, Type storageType) {
            return new Code.Features.Mover();
        }

    }
}
