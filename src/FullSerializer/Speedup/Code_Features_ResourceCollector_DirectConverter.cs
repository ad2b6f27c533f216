/*
 * Converts a ResourceCollector to and from a JSON object with three keys: Home, a
 * Gamelogic.Grids2.GridPoint2; Route, a list of those points; and SpawnId, an int. DoSerialize
 * writes the three in that order. DoDeserialize reads each one into a local through out and
 * assigns it onto the object from CreateInstance. Every member's result is added into one
 * fsResult, so a failure on one key does not skip the others.
 */
using System;
using System.Collections.Generic;
using FullSerializer;
namespace FullSerializer.Speedup {
    /// <summary>
    /// <para>Direct converter for type ResourceCollector.</para>
    /// <para>Speeds up serialization when using AOT.</para>
    /// </summary>
    public class Code_Features_ResourceCollector_DirectConverter : fsDirectConverter<Code.Features.ResourceCollector>, fsIAotConverter {
        /// <summary>
        /// Three entries, in the same order the methods below handle them. Each JsonName must equal
        /// the literal key string used there.
        /// </summary>
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo() {
            IsConstructorPublic = true,
            Members = new fsAotVersionInfo.Member[] {
                new fsAotVersionInfo.Member() { MemberName = "Home", JsonName = "Home", StorageType = "Gamelogic.Grids2.GridPoint2" },
                new fsAotVersionInfo.Member() { MemberName = "Route", JsonName = "Route", StorageType = "System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2>" },
                new fsAotVersionInfo.Member() { MemberName = "SpawnId", JsonName = "SpawnId", StorageType = "int" }
            }
        };

        public Code_Features_ResourceCollector_DirectConverter() {
        }

        fsAotVersionInfo fsIAotConverter.VersionInfo {
            get {
                return _versionInfo;
            }
        }

        protected override fsResult DoSerialize(Code.Features.ResourceCollector model, Dictionary<string, fsData> serialized) {
            fsResult result = fsResult.Success;
            result += SerializeMember(serialized, null, "Home", model.Home);
            // The route list is passed as a single member value, so its points are written by the
            // base converter's handling of the list type.
            result += SerializeMember(serialized, null, "Route", model.Route);
            result += SerializeMember(serialized, null, "SpawnId", model.SpawnId);
            return result;
        }

        protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref Code.Features.ResourceCollector model) {
            fsResult result = fsResult.Success;

            var tempHome = model.Home;
            result += DeserializeMember(data, null, "Home", out tempHome);
            model.Home = tempHome;

            // The list read through out becomes the model's Route reference once assigned below.
            var tempRoute = model.Route;
            result += DeserializeMember(data, null, "Route", out tempRoute);
            model.Route = (System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2>)tempRoute;

            // Reached whatever happened to Home and Route, since each member's outcome only
            // accumulates in result.
            var tempSpawnId = model.SpawnId;
            result += DeserializeMember(data, null, "SpawnId", out tempSpawnId);
            model.SpawnId = tempSpawnId;

            return result;
        }


        public override object CreateInstance(fsData data, Type storageType) {
            return new Code.Features.ResourceCollector();
        }

    }
}
