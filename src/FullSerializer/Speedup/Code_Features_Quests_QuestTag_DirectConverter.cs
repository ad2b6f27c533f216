/*
 * Converts a QuestTag to and from a JSON object with a single string key, Value. DoSerialize
 * writes the string under that key. When reading, CreateInstance builds an empty QuestTag, and
 * DoDeserialize sets Value on it from the key, adding any failure to the returned result.
 */
using System;
using System.Collections.Generic;
using FullSerializer;
namespace FullSerializer.Speedup {
    /// <summary>
    /// <para>Direct converter for type QuestTag.</para>
    /// <para>Speeds up serialization when using AOT.</para>
    /// </summary>
    public class Code_Features_Quests_QuestTag_DirectConverter : fsDirectConverter<Code.Features.Quests.QuestTag>, fsIAotConverter {
        /// <summary>
        /// Declares Value as the only member, stored as string, under the same JSON name that the
        /// methods below use.
        /// </summary>
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
            IsConstructorPublic = true,
            Members = new fsAotVersionInfo.Member[] {
                new fsAotVersionInfo.Member() { MemberName = "Value", JsonName = "Value", StorageType = "string" }
            }
        };

        public Code_Features_Quests_QuestTag_DirectConverter() {
        }

        fsAotVersionInfo fsIAotConverter.VersionInfo {
            get {
                return _versionInfo;
            }
        }

        protected override fsResult DoSerialize(Code.Features.Quests.QuestTag model, Dictionary<string, fsData> serialized) {
            fsResult result = fsResult.Success;
            result += SerializeMember(serialized, null, "Value", model.Value);
            return result;
        }

        protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.Quests.QuestTag model) {
            fsResult result = fsResult.Success;

            var tempValue = model.Value;
            // The string is received into the local through out and then assigned to the model.
            result += DeserializeMember(data, null, "Value", out tempValue);
            model.Value = tempValue;

            return result;
        }


        public override object CreateInstance(fsData data, Type storageType) {
            return new Code.Features.Quests.QuestTag();
        }

    }
}
