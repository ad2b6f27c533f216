/*
 * Converts a PlayerOwned that stores no members. The version info lists none, DoSerialize leaves
 * the dictionary empty, and DoDeserialize reads nothing. A read-back object is therefore exactly
 * what CreateInstance builds with its parameterless constructor.
 */
using System;
using System.Collections.Generic;
using FullSerializer;
namespace FullSerializer.Speedup {
    /// <summary>
    /// <para>Direct converter for type PlayerOwned.</para>
    /// <para>Speeds up serialization when using AOT.</para>
    /// </summary>
    public class Code_Features_PlayerOwned_DirectConverter : fsDirectConverter<Code.Features.PlayerOwned>, fsIAotConverter {
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
            IsConstructorPublic = true,
            Members = new fsAotVersionInfo.Member[] {
            }
        };

        public Code_Features_PlayerOwned_DirectConverter() {
        }

        fsAotVersionInfo fsIAotConverter.VersionInfo {
            get {
                return _versionInfo;
            }
        }

        /// <summary>
        /// Nothing is added, so the JSON object for this type has no keys, and the method always
        /// returns Success.
        /// </summary>
        protected override fsResult DoSerialize(Code.Features.PlayerOwned model, Dictionary<string, fsData> serialized) {
            fsResult result = fsResult.Success;
            return result;
        }

        protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.PlayerOwned model) {
            fsResult result = fsResult.Success;

            return result;
        }


        /// <summary>
        /// data and storageType are not consulted; each call returns a fresh instance.
        /// </summary>
        public override object CreateInstance(fsData data, Type storageType) {
            return new Code.Features.PlayerOwned();
        }

    }
}
