/*
 * Six FullSerializer direct converters each turn one model type into a dictionary of JSON values
 * and rebuild it from one, member by member, by name. The serializer calls CreateInstance first to
 * get an empty object, then DoDeserialize to fill it. It calls DoSerialize to write the members
 * out. Each converter also exposes a version-info record listing the same members with their JSON
 * names and storage types. That record must stay in step with the member lists in both methods.
 */
namespace FullSerializer.Speedup
{
    using FullSerializer;
    using FullSerializer.Internal;
    
    /// <summary>
    /// Reads and writes the single Data member of Level, stored under the JSON key "Data".
    /// </summary>
    public class Code_Features_Level_DirectConverter : fsDirectConverter<Code.Features.Level>, fsIAotConverter
    {
        // IL2CPP friendly version information.
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo {IsConstructorPublic=true, Members=new fsAotVersionInfo.Member[] {new fsAotVersionInfo.Member() { MemberName = "Data", JsonName = "Data", StorageType = "int"}}};

        /// <summary>
        /// Explicit interface implementation, so the version record is reached only through
        /// fsIAotConverter and not as a public member of the converter.
        /// </summary>
        fsAotVersionInfo fsIAotConverter.VersionInfo{get{return _versionInfo;}}
    
        /// <summary>
        /// Each SerializeMember call adds one key to the serialized dictionary and returns an
        /// fsResult. These results are combined with +=, so a failing member does not stop later
        /// members from being written.
        /// </summary>
        protected override fsResult DoSerialize(Code.Features.Level model, System.Collections.Generic.Dictionary<string, fsData> serialized)
        {
            fsResult result = fsResult.Success;
            // The key string matches the JsonName in the version record. Renaming it here alone
            // would make old JSON and the record disagree.
            result += SerializeMember(serialized, null, "Data", model.Data);
            
            return result;
        }
    
        /// <summary>
        /// The model comes by ref so the assignments below reach the caller's object. This holds
        /// even if Level is a value type.
        /// </summary>
        protected override fsResult DoDeserialize(System.Collections.Generic.Dictionary<string, fsData> data, ref Code.Features.Level model)
        {
            fsResult result = fsResult.Success;
            
            // The temporary exists because a property cannot be passed as an out argument. Since
            // out forces DeserializeMember to assign it, the value read here only fixes the
            // local's type and is replaced.
            var tempData = model.Data;
            result += DeserializeMember(data, null, "Data", out tempData);
            model.Data = tempData;
            return result;
        }
        /// <summary>
        /// Ignores both the JSON data and the requested storage type. It returns a fresh object
        /// from the public parameterless constructor, matching IsConstructorPublic=true in the
        /// version record.
        /// </summary>
        public override object CreateInstance(fsData data, System.Type storageType)
        {
            return new Code.Features.Level();
        }
    }
}
namespace FullSerializer.Speedup
{
    using FullSerializer;
    using FullSerializer.Internal;
    
    /// <summary>
    /// Handles the five SaveGame members: Version, AppVersion, WallTime, Data and GameMetaState.
    /// </summary>
    public class Code_Features_LoadSave_SaveGame_DirectConverter : fsDirectConverter<Code.Features.LoadSave.SaveGame>, fsIAotConverter
    {
        // IL2CPP friendly version information.
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo {IsConstructorPublic=true, Members=new fsAotVersionInfo.Member[] {new fsAotVersionInfo.Member() { MemberName = "Version", JsonName = "Version", StorageType = "int"}, new fsAotVersionInfo.Member() { MemberName = "AppVersion", JsonName = "AppVersion", StorageType = "string"}, new fsAotVersionInfo.Member() { MemberName = "WallTime", JsonName = "WallTime", StorageType = "System.DateTimeOffset"}, new fsAotVersionInfo.Member() { MemberName = "Data", JsonName = "Data", StorageType = "System.Collections.Generic.List<System.Object[]>"}, new fsAotVersionInfo.Member() { MemberName = "GameMetaState", JsonName = "GameMetaState", StorageType = "System.Collections.Generic.List<System.Object[]>"}}};

        fsAotVersionInfo fsIAotConverter.VersionInfo{get{return _versionInfo;}}
    
        protected override fsResult DoSerialize(Code.Features.LoadSave.SaveGame model, System.Collections.Generic.Dictionary<string, fsData> serialized)
        {
            fsResult result = fsResult.Success;
            // Members are written in the same order as they appear in the version record. Each
            // call's result is merged into one fsResult.
            result += SerializeMember(serialized, null, "Version", model.Version);
            result += SerializeMember(serialized, null, "AppVersion", model.AppVersion);
            result += SerializeMember(serialized, null, "WallTime", model.WallTime);
            result += SerializeMember(serialized, null, "Data", model.Data);
            result += SerializeMember(serialized, null, "GameMetaState", model.GameMetaState);
            
            return result;
        }
    
        /// <summary>
        /// Reads the five members back one after another. Every step runs even if an earlier one
        /// reported a failure, because results are only accumulated and never checked mid-way.
        /// </summary>
        protected override fsResult DoDeserialize(System.Collections.Generic.Dictionary<string, fsData> data, ref Code.Features.LoadSave.SaveGame model)
        {
            fsResult result = fsResult.Success;
            
            // Same temp-and-assign pattern as the other converters. Whatever DeserializeMember
            // puts in tempVersion is written to the model, replacing the value read here.
            var tempVersion = model.Version;
            result += DeserializeMember(data, null, "Version", out tempVersion);
            model.Version = tempVersion;
            
            var tempAppVersion = model.AppVersion;
            result += DeserializeMember(data, null, "AppVersion", out tempAppVersion);
            model.AppVersion = tempAppVersion;
            
            var tempWallTime = model.WallTime;
            result += DeserializeMember(data, null, "WallTime", out tempWallTime);
            model.WallTime = tempWallTime;
            
            var tempData = model.Data;
            result += DeserializeMember(data, null, "Data", out tempData);
            model.Data = tempData;
            
            var tempGameMetaState = model.GameMetaState;
            result += DeserializeMember(data, null, "GameMetaState", out tempGameMetaState);
            model.GameMetaState = tempGameMetaState;
            return result;
        }
        /// <summary>
        /// Always builds a new, default SaveGame. DoDeserialize then overwrites its members one by
        /// one.
        /// </summary>
        public override object CreateInstance(fsData data, System.Type storageType)
        {
            return new Code.Features.LoadSave.SaveGame();
        }
    }
}
namespace FullSerializer.Speedup
{
    using FullSerializer;
    using FullSerializer.Internal;
    
    /// <summary>
    /// Converts SaveGameInfo's three members: the save start time, the initial build version and
    /// the Dirty flag.
    /// </summary>
    public class Code_Features_LoadSave_SaveGameInfo_DirectConverter : fsDirectConverter<Code.Features.LoadSave.SaveGameInfo>, fsIAotConverter
    {
        // IL2CPP friendly version information.
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo {IsConstructorPublic=true, Members=new fsAotVersionInfo.Member[] {new fsAotVersionInfo.Member() { MemberName = "SaveStart", JsonName = "SaveStart", StorageType = "System.DateTimeOffset"}, new fsAotVersionInfo.Member() { MemberName = "InitialBuildVersion", JsonName = "InitialBuildVersion", StorageType = "int"}, new fsAotVersionInfo.Member() { MemberName = "Dirty", JsonName = "Dirty", StorageType = "bool"}}};

        fsAotVersionInfo fsIAotConverter.VersionInfo{get{return _versionInfo;}}
    
        protected override fsResult DoSerialize(Code.Features.LoadSave.SaveGameInfo model, System.Collections.Generic.Dictionary<string, fsData> serialized)
        {
            fsResult result = fsResult.Success;
            // SaveStart and InitialBuildVersion are written before Dirty. The dictionary keys are
            // the plain member names.
            result += SerializeMember(serialized, null, "SaveStart", model.SaveStart);
            result += SerializeMember(serialized, null, "InitialBuildVersion", model.InitialBuildVersion);
            result += SerializeMember(serialized, null, "Dirty", model.Dirty);
            
            return result;
        }
    
        /// <summary>
        /// Mirrors DoSerialize key for key. A key renamed in one method but not the other would
        /// leave that member unread on load.
        /// </summary>
        protected override fsResult DoDeserialize(System.Collections.Generic.Dictionary<string, fsData> data, ref Code.Features.LoadSave.SaveGameInfo model)
        {
            fsResult result = fsResult.Success;
            
            // Each member is copied through a local so the out argument has a variable to bind to.
            // The result is then stored back on the model.
            var tempSaveStart = model.SaveStart;
            result += DeserializeMember(data, null, "SaveStart", out tempSaveStart);
            model.SaveStart = tempSaveStart;
            
            var tempInitialBuildVersion = model.InitialBuildVersion;
            result += DeserializeMember(data, null, "InitialBuildVersion", out tempInitialBuildVersion);
            model.InitialBuildVersion = tempInitialBuildVersion;
            
            var tempDirty = model.Dirty;
            result += DeserializeMember(data, null, "Dirty", out tempDirty);
            model.Dirty = tempDirty;
            return result;
        }
        /// <summary>
        /// Returns a new SaveGameInfo without looking at the incoming data.
        /// </summary>
        public override object CreateInstance(fsData data, System.Type storageType)
        {
            return new Code.Features.LoadSave.SaveGameInfo();
        }
    }
}
namespace FullSerializer.Speedup
{
    using FullSerializer;
    using FullSerializer.Internal;
    
    /// <summary>
    /// Stores LockState's one member, Value, whose storage type is LockStates.
    /// </summary>
    public class Code_Features_LockState_DirectConverter : fsDirectConverter<Code.Features.LockState>, fsIAotConverter
    {
        // IL2CPP friendly version information.
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo {IsConstructorPublic=true, Members=new fsAotVersionInfo.Member[] {new fsAotVersionInfo.Member() { MemberName = "Value", JsonName = "Value", StorageType = "Code.Features.LockStates"}}};

        fsAotVersionInfo fsIAotConverter.VersionInfo{get{return _versionInfo;}}
    
        protected override fsResult DoSerialize(Code.Features.LockState model, System.Collections.Generic.Dictionary<string, fsData> serialized)
        {
            fsResult result = fsResult.Success;
            // Value is handed to the serializer as its declared type. How it is rendered in JSON
            // is left to the converter the serializer picks for that type.
            result += SerializeMember(serialized, null, "Value", model.Value);
            
            return result;
        }
    
        /// <summary>
        /// Fills Value from the "Value" key and returns the result of that single read.
        /// </summary>
        protected override fsResult DoDeserialize(System.Collections.Generic.Dictionary<string, fsData> data, ref Code.Features.LockState model)
        {
            fsResult result = fsResult.Success;
            
            // The temporary lets Value be set whether it is a field or a property.
            var tempValue = model.Value;
            result += DeserializeMember(data, null, "Value", out tempValue);
            model.Value = tempValue;
            return result;
        }
        /// <summary>
        /// Creates an empty LockState for DoDeserialize to populate.
        /// </summary>
        public override object CreateInstance(fsData data, System.Type storageType)
        {
            return new Code.Features.LockState();
        }
    }
}
namespace FullSerializer.Speedup
{
    using FullSerializer;
    using FullSerializer.Internal;
    
    /// <summary>
    /// Handles MapResourceFileData, whose only member Map is a dictionary keyed by grid points.
    /// Each grid point maps to a MapResourcePoint.
    /// </summary>
    public class Code_Features_MapResourceFileData_DirectConverter : fsDirectConverter<Code.Features.MapResourceFileData>, fsIAotConverter
    {
        // IL2CPP friendly version information.
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo {IsConstructorPublic=true, Members=new fsAotVersionInfo.Member[] {new fsAotVersionInfo.Member() { MemberName = "Map", JsonName = "Map", StorageType = "System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2,Code.Features.MapResourceFileData.MapResourcePoint>"}}};

        fsAotVersionInfo fsIAotConverter.VersionInfo{get{return _versionInfo;}}
    
        protected override fsResult DoSerialize(Code.Features.MapResourceFileData model, System.Collections.Generic.Dictionary<string, fsData> serialized)
        {
            fsResult result = fsResult.Success;
            // The whole map goes through one SerializeMember call. Its keys and MapResourcePoint
            // values are handled by whatever converters the serializer resolves for those types.
            result += SerializeMember(serialized, null, "Map", model.Map);
            
            return result;
        }
    
        protected override fsResult DoDeserialize(System.Collections.Generic.Dictionary<string, fsData> data, ref Code.Features.MapResourceFileData model)
        {
            fsResult result = fsResult.Success;
            
            // The map object produced by DeserializeMember replaces the one on the model. It is
            // not merged into any existing entries.
            var tempMap = model.Map;
            result += DeserializeMember(data, null, "Map", out tempMap);
            model.Map = tempMap;
            return result;
        }
        /// <summary>
        /// Returns a new MapResourceFileData; its Map is then set by DoDeserialize.
        /// </summary>
        public override object CreateInstance(fsData data, System.Type storageType)
        {
            return new Code.Features.MapResourceFileData();
        }
    }
}
namespace FullSerializer.Speedup
{
    using FullSerializer;
    using FullSerializer.Internal;
    
    /// <summary>
    /// Converts a single MapResourcePoint, the value type stored in MapResourceFileData.Map. It has
    /// two members, Terrain and Building.
    /// </summary>
    public class Code_Features_MapResourceFileData_MapResourcePoint_DirectConverter : fsDirectConverter<Code.Features.MapResourceFileData.MapResourcePoint>, fsIAotConverter
    {
        // IL2CPP friendly version information.
        private fsAotVersionInfo _versionInfo = new fsAotVersionInfo {IsConstructorPublic=true, Members=new fsAotVersionInfo.Member[] {new fsAotVersionInfo.Member() { MemberName = "Terrain", JsonName = "Terrain", StorageType = "Code.Features.TerrainType"}, new fsAotVersionInfo.Member() { MemberName = "Building", JsonName = "Building", StorageType = "Code.Features.BuildingType"}}};

        fsAotVersionInfo fsIAotConverter.VersionInfo{get{return _versionInfo;}}
    
        /// <summary>
        /// Writes Terrain then Building, each under its own member name. The two results are merged
        /// into one fsResult.
        /// </summary>
        protected override fsResult DoSerialize(Code.Features.MapResourceFileData.MapResourcePoint model, System.Collections.Generic.Dictionary<string, fsData> serialized)
        {
            fsResult result = fsResult.Success;
            result += SerializeMember(serialized, null, "Terrain", model.Terrain);
            result += SerializeMember(serialized, null, "Building", model.Building);
            
            return result;
        }
    
        /// <summary>
        /// Reads Terrain and Building independently. A failure on one still lets the other be read
        /// and assigned.
        /// </summary>
        protected override fsResult DoDeserialize(System.Collections.Generic.Dictionary<string, fsData> data, ref Code.Features.MapResourceFileData.MapResourcePoint model)
        {
            fsResult result = fsResult.Success;
            
            var tempTerrain = model.Terrain;
            result += DeserializeMember(data, null, "Terrain", out tempTerrain);
            model.Terrain = tempTerrain;
            
            // Building goes through its own temporary so the out argument has a variable to bind
            // to.
            var tempBuilding = model.Building;
            result += DeserializeMember(data, null, "Building", out tempBuilding);
            model.Building = tempBuilding;
            return result;
        }
        /// <summary>
        /// Always returns a new MapResourcePoint, ignoring the data and storageType arguments.
        /// </summary>
        public override object CreateInstance(fsData data, System.Type storageType)
        {
            return new Code.Features.MapResourceFileData.MapResourcePoint();
        }
    }
}
