/*
 * Converts a ResourceProducer to and from a JSON object with two keys: AmountPerSecond, a list of
 * doubles, and CycleTime, a float. DoSerialize writes them in that order. DoDeserialize reads each
 * through out into a local and assigns it onto the object from CreateInstance. Results are summed
 * with +=, so CycleTime is still read when the list read fails.
 */
using System;
using System.Collections.Generic;
using FullSerializer;
namespace FullSerializer.Speedup {
    /// <summary>
    /// <para>Direct converter for type ResourceProducer.</para>
    /// <para>Speeds up serialization when using AOT.</para>
    /// </summary>
    public class Code_Features_ResourceProducer_DirectConverter : fsDirectConverter<Code.Features.ResourceProducer>, fsIAotConverter {
        /// <summary>
        /// One entry per stored member, with JSON keys identical to the string keys used in the
        /// methods below.
        /// </summary>
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
            IsConstructorPublic = true,
            Members = new fsAotVersionInfo.Member[] {
                new fsAotVersionInfo.Member() { MemberName = "AmountPerSecond", JsonName = "AmountPerSecond", StorageType = "System.Collections.Generic.List<double>" },
                new fsAotVersionInfo.Member() { MemberName = "CycleTime", JsonName = "CycleTime", StorageType = "float" }
            }
        };

        public Code_Features_ResourceProducer_DirectConverter() {
        }

        fsAotVersionInfo fsIAotConverter.VersionInfo {
            get {
                return _versionInfo;
            }
        }

        protected override fsResult DoSerialize(Code.Features.ResourceProducer model, Dictionary<string, fsData> serialized) {
            fsResult result = fsResult.Success;
            result += SerializeMember(serialized, null, "AmountPerSecond", model.AmountPerSecond);
            // The float goes in as its own key beside the list; both outcomes end up in result.
            result += SerializeMember(serialized, null, "CycleTime", model.CycleTime);
            return result;
        }

        protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.ResourceProducer model) {
            fsResult result = fsResult.Success;

            var tempAmountPerSecond = model.AmountPerSecond;
            // The list read through out is assigned to the model below, replacing its existing
            // reference.
            result += DeserializeMember(data, null, "AmountPerSecond", out tempAmountPerSecond);
            model.AmountPerSecond = (System.Collections.Generic.List<double>)tempAmountPerSecond;

            var tempCycleTime = model.CycleTime;
            // This read does not depend on the list read above succeeding.
            result += DeserializeMember(data, null, "CycleTime", out tempCycleTime);
            model.CycleTime = tempCycleTime;

            return result;
        }


        public override object CreateInstance(fsData data, Type storageType) {
            return new Code.Features.ResourceProducer();
        }

    }
}
