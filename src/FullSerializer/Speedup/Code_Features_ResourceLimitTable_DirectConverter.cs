/*
 * Converts a ResourceLimitTable to and from a JSON object whose only key, Max, holds a list of
 * doubles. DoSerialize hands the whole list to SerializeMember. DoDeserialize reads it back
 * through out and assigns it onto the instance CreateInstance created.
 */
using System;
using System.Collections.Generic;
using FullSerializer;
namespace FullSerializer.Speedup {
    /// <summary>
    /// <para>Direct converter for type ResourceLimitTable.</para>
    /// <para>Speeds up serialization when using AOT.</para>
    /// </summary>
    public class Code_Features_ResourceLimitTable_DirectConverter : fsDirectConverter<Code.Features.ResourceLimitTable>, fsIAotConverter {
        /// <summary>
        /// Declares Max with storage type List&lt;double&gt;, matching the cast applied when the
        /// value is assigned back.
        /// </summary>
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
            IsConstructorPublic = true,
            Members = new fsAotVersionInfo.Member[] {
                new fsAotVersionInfo.Member() { MemberName = "Max", JsonName = "Max", StorageType = "System.Collections.Generic.List<double>" }
            }
        };

        public Code_Features_ResourceLimitTable_DirectConverter() {
        }

        fsAotVersionInfo fsIAotConverter.VersionInfo {
            get {
                return _versionInfo;
            }
        }

        protected override fsResult DoSerialize(Code.Features.ResourceLimitTable model, Dictionary<string, fsData> serialized) {
            fsResult result = fsResult.Success;
            // The list is written as one member, so its elements are handled by the base
            // converter, not by this method.
            result += SerializeMember(serialized, null, "Max", model.Max);
            return result;
        }

        protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.ResourceLimitTable model) {
            fsResult result = fsResult.Success;

            var tempMax = model.Max;
            // The local is filled through out, the model then takes that list, and the outcome is
            // added to result.
            result += DeserializeMember(data, null, "Max", out tempMax);
            model.Max = (System.Collections.Generic.List<double>)tempMax;

            return result;
        }


        public override object CreateInstance(fsData data, Type storageType) {
            return new Code.Features.ResourceLimitTable();
        }

    }
}
