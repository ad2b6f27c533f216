/*
 * Converts a TerrainData to and from a JSON object with the single int key Radius. DoSerialize
 * writes it. DoDeserialize reads it into a local through out and stores it on the object that
 * CreateInstance builds with the parameterless constructor.
 */
using System;
using System.Collections.Generic;
using FullSerializer;
namespace FullSerializer.Speedup {
    /// <summary>
    /// <para>Direct converter for type TerrainData.</para>
    /// <para>Speeds up serialization when using AOT.</para>
    /// </summary>
    public class Code_Features_TerrainData_DirectConverter : fsDirectConverter<Code.Features.TerrainData>, fsIAotConverter {
        /// <summary>
        /// A single entry, so Radius is the only key this converter writes or expects.
        /// </summary>
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
            IsConstructorPublic = true,
            Members = new fsAotVersionInfo.Member[] {
                new fsAotVersionInfo.Member() { MemberName = "Radius", JsonName = "Radius", StorageType = "int" }
            }
        };

        public Code_Features_TerrainData_DirectConverter() {
        }

        fsAotVersionInfo fsIAotConverter.VersionInfo {
            get {
                return _versionInfo;
            }
        }

        protected override fsResult DoSerialize(Code.Features.TerrainData model, Dictionary<string, fsData> serialized) {
            fsResult result = fsResult.Success;
            result += SerializeMember(serialized, null, "Radius", model.Radius);
            return result;
        }

        protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.TerrainData model) {
            fsResult result = fsResult.Success;

            var tempRadius = model.Radius;
            // The int comes back through out, is assigned onto the model, and its result is added
            // to the returned one.
            result += DeserializeMember(data, null, "Radius", out tempRadius);
            model.Radius = tempRadius;

            return result;
        }


        /// <summary>
        /// The incoming data plays no part in construction; Radius is set afterwards by
        /// DoDeserialize.
        /// </summary>
        public override object CreateInstance(fsData data, Type storageType) {
            return new Code.Features.TerrainData();
        }

    }
}
