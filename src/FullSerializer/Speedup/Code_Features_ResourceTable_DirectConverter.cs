/*
 * Converts a ResourceTable to and from a JSON object whose one key, Amount, holds a list of
 * doubles. The list is written whole by DoSerialize. It is read whole by DoDeserialize, which
 * assigns it onto the fresh instance that CreateInstance supplies.
 */
using System;
using System.Collections.Generic;
using FullSerializer;
namespace FullSerializer.Speedup {
    /// <summary>
    /// <para>Direct converter for type ResourceTable.</para>
    /// <para>Speeds up serialization when using AOT.</para>
    /// </summary>
    public class Code_Features_ResourceTable_DirectConverter : fsDirectConverter<Code.Features.ResourceTable>, fsIAotConverter {
        /// <summary>
        /// Records Amount as List&lt;double&gt;, the same type the deserialized value is cast to
        /// when it is stored.
        /// </summary>
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
            IsConstructorPublic = true,
            Members = new fsAotVersionInfo.Member[] {
                new fsAotVersionInfo.Member() { MemberName = "Amount", JsonName = "Amount", StorageType = "System.Collections.Generic.List<double>" }
            }
        };

        public Code_Features_ResourceTable_DirectConverter() {
        }

        fsAotVersionInfo fsIAotConverter.VersionInfo {
            get {
                return _versionInfo;
            }
        }

        protected override fsResult DoSerialize(Code.Features.ResourceTable model, Dictionary<string, fsData> serialized) {
            fsResult result = fsResult.Success;
            // The base converter writes the list's elements; this method only names the key.
            result += SerializeMember(serialized, null, "Amount", model.Amount);
            return result;
        }

        protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.ResourceTable model) {
            fsResult result = fsResult.Success;

            var tempAmount = model.Amount;
            // DeserializeMember supplies the list through out before the model takes it, and any
            // error joins result.
            result += DeserializeMember(data, null, "Amount", out tempAmount);
            model.Amount = (System.Collections.Generic.List<double>)tempAmount;

            return result;
        }


        public override object CreateInstance(fsData data, Type storageType) {
            return new Code.Features.ResourceTable();
        }

    }
}
