/*
 * Converts a QuestCompletedState to and from a JSON object with one key, CompletedQuests, which
 * holds a HashSet of strings. The whole set is handed to SerializeMember as one value, and it
 * comes back as one value through DeserializeMember. CreateInstance supplies the object that
 * DoDeserialize then assigns the set onto.
 */
using System;
using System.Collections.Generic;
using FullSerializer;
namespace FullSerializer.Speedup {
    /// <summary>
    /// <para>Direct converter for type QuestCompletedState.</para>
    /// <para>Speeds up serialization when using AOT.</para>
    /// </summary>
    public class Code_Features_Quests_QuestCompletedState_DirectConverter : fsDirectConverter<Code.Features.Quests.QuestCompletedState>, fsIAotConverter {
        /// <summary>
        /// Records CompletedQuests with its JSON key and its HashSet&lt;string&gt; storage type.
        /// The key must match the literal strings used in DoSerialize and DoDeserialize.
        /// </summary>
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
            IsConstructorPublic = true,
            Members = new fsAotVersionInfo.Member[] {
                new fsAotVersionInfo.Member() { MemberName = "CompletedQuests", JsonName = "CompletedQuests", StorageType = "System.Collections.Generic.HashSet<string>" }
            }
        };

        public Code_Features_Quests_QuestCompletedState_DirectConverter() {
        }

        fsAotVersionInfo fsIAotConverter.VersionInfo {
            get {
                return _versionInfo;
            }
        }

        protected override fsResult DoSerialize(Code.Features.Quests.QuestCompletedState model, Dictionary<string, fsData> serialized) {
            fsResult result = fsResult.Success;
            // The set is passed whole, so its elements are written by the base converter's member
            // serialization rather than here.
            result += SerializeMember(serialized, null, "CompletedQuests", model.CompletedQuests);
            return result;
        }

        protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.Quests.QuestCompletedState model) {
            fsResult result = fsResult.Success;

            var tempCompletedQuests = model.CompletedQuests;
            // The set read through out replaces the model's reference when it is assigned back
            // below.
            result += DeserializeMember(data, null, "CompletedQuests", out tempCompletedQuests);
            model.CompletedQuests = tempCompletedQuests;

            return result;
        }


        public override object CreateInstance(fsData data, Type storageType) {
            return new Code.Features.Quests.QuestCompletedState();
        }

    }
}
