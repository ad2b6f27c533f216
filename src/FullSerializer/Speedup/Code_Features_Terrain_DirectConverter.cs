/*
 * Converts a Terrain to and from a JSON object with one key, Type, whose storage type is
 * Code.Features.TerrainType. DoSerialize writes it. When reading, CreateInstance creates a new
 * Terrain, and DoDeserialize sets its Type from the stored value.
 */
using System;
using System.Collections.Generic;
using FullSerializer;
namespace FullSerializer.Speedup {
    /// <summary>
    /// <para>Direct converter for type Terrain.</para>
    /// <para>Speeds up serialization when using AOT.</para>
    /// </summary>
    public class Code_Features_Terrain_DirectConverter : fsDirectConverter<Code.Features.Terrain>, fsIAotConverter {
        /// <summary>
        /// Lists Type as the only member, under the JSON name that the literal strings below must
        /// match.
        /// </summary>
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
            IsConstructorPublic = true,
            Members = new fsAotVersionInfo.Member[] {
                new fsAotVersionInfo.Member() { MemberName = "Type", JsonName = "Type", StorageType = "Code.Features.TerrainType" }
            }
        };

        public Code_Features_Terrain_DirectConverter() {
        }

        fsAotVersionInfo fsIAotConverter.VersionInfo {
            get {
                return _versionInfo;
            }
        }

        protected override fsResult DoSerialize(Code.Features.Terrain model, Dictionary<string, fsData> serialized) {
            fsResult result = fsResult.Success;
            result += SerializeMember(serialized, null, "Type", model.Type);
            return result;
        }

        protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.Terrain model) {
            fsResult result = fsResult.Success;

            var tempType = model.Type;
            // The value read through out goes into the local and then onto the model, with the
            // outcome added to result.
            result += DeserializeMember(data, null, "Type", out tempType);
            model.Type = tempType;

            return result;
        }


        public override object CreateInstance(fsData data, Type storageType) {
            return new Code.Features.Terrain();
        }

    }
}
