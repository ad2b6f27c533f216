/*
 * Converts a ResourceCollectorHome to and from a JSON object with two int keys, Limit and Spawned.
 * Both are written in that order and read back in that order onto the object CreateInstance
 * creates. Each read is independent, and results are combined with +=, so a failed Limit read
 * still lets Spawned be read.
 */
using System;
using System.Collections.Generic;
using FullSerializer;
namespace FullSerializer.Speedup {
    /// <summary>
    /// <para>Direct converter for type ResourceCollectorHome.</para>
    /// <para>Speeds up serialization when using AOT.</para>
    /// </summary>
    public class Code_Features_ResourceCollectorHome_DirectConverter : fsDirectConverter<Code.Features.ResourceCollectorHome>, fsIAotConverter {
        /// <summary>
        /// Two entries, one per stored int. Their JsonName values must match the keys in
        /// DoSerialize and DoDeserialize, or a written key would not be found on reading.
        /// </summary>
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
            IsConstructorPublic = true,
            Members = new fsAotVersionInfo.Member[] {
                new fsAotVersionInfo.Member() { MemberName = "Limit", JsonName = "Limit", StorageType = "int" },
                new fsAotVersionInfo.Member() { MemberName = "Spawned", JsonName = "Spawned", StorageType = "int" }
            }
        };

        public Code_Features_ResourceCollectorHome_DirectConverter() {
        }

        fsAotVersionInfo fsIAotConverter.VersionInfo {
            get {
                return _versionInfo;
            }
        }

        protected override fsResult DoSerialize(Code.Features.ResourceCollectorHome model, Dictionary<string, fsData> serialized) {
            fsResult result = fsResult.Success;
            result += SerializeMember(serialized, null, "Limit", model.Limit);
            // Both members go into the same dictionary; the second call's result is added to the
            // first, not substituted for it.
            result += SerializeMember(serialized, null, "Spawned", model.Spawned);
            return result;
        }

        protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.ResourceCollectorHome model) {
            fsResult result = fsResult.Success;

            var tempLimit = model.Limit;
            result += DeserializeMember(data, null, "Limit", out tempLimit);
            model.Limit = tempLimit;

            // Runs even when the Limit read above failed, since there is no early return.
            var tempSpawned = model.Spawned;
            result += DeserializeMember(data, null, "Spawned", out tempSpawned);
            model.Spawned = tempSpawned;

            return result;
        }


        public override object CreateInstance(fsData data, Type storageType) {
            return new Code.Features.ResourceCollectorHome();
        }

    }
}
