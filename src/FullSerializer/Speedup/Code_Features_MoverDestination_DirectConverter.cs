/*
 * Converts a MoverDestination to and from a JSON object with one key, Destination, which holds a
 * UnityEngine.Vector2. When writing, DoSerialize puts that key into the dictionary the base
 * converter supplies. When reading, CreateInstance first builds an empty object, and DoDeserialize
 * then fills Destination on it through the ref model.
 */
using System;
using System.Collections.Generic;
using FullSerializer;
namespace FullSerializer.Speedup {
    /// <summary>
    /// <para>Direct converter for type MoverDestination.</para>
    /// <para>Speeds up serialization when using AOT.</para>
    /// </summary>
    public class Code_Features_MoverDestination_DirectConverter : fsDirectConverter<Code.Features.MoverDestination>, fsIAotConverter {
        /// <summary>
        /// Describes the one member this converter covers, with its JSON key and storage type. The
        /// key text must stay the same as the string passed to SerializeMember and
        /// DeserializeMember below.
        /// </summary>
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
            IsConstructorPublic = true,
            Members = new fsAotVersionInfo.Member[] {
                new fsAotVersionInfo.Member() { MemberName = "Destination", JsonName = "Destination", StorageType = "UnityEngine.Vector2" }
            }
        };

        public Code_Features_MoverDestination_DirectConverter() {
        }

        fsAotVersionInfo fsIAotConverter.VersionInfo {
            get {
                return _versionInfo;
            }
        }

        protected override fsResult DoSerialize(Code.Features.MoverDestination model, Dictionary<string, fsData> serialized) {
            fsResult result = fsResult.Success;
            // Adding to result keeps this member's outcome, failure included, in the returned
            // result.
            result += SerializeMember(serialized, null, "Destination", model.Destination);
            return result;
        }

        protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.MoverDestination model) {
            fsResult result = fsResult.Success;

            // DeserializeMember fills the local through out, and the model is set from it
            // afterwards. A failure goes into result and does not stop the method.
            var tempDestination = model.Destination;
            result += DeserializeMember(data, null, "Destination", out tempDestination);
            model.Destination = tempDestination;

            return result;
        }


        public override object CreateInstance(fsData data, Type storageType) {
            return new Code.Features.MoverDestination();
        }

    }
}
