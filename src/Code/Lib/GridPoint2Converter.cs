using System.Collections.Generic;
using FullSerializer;
using Gamelogic.Grids2;

namespace Code.Lib
{
    /// <summary>
    /// Writes a GridPoint2 as {"X": x, "Y": y}; as a dictionary key it goes into the
    /// serializer's list of key/value pairs.
    /// </summary>
    public class GridPoint2Converter : fsDirectConverter<GridPoint2>
    {
        protected override fsResult DoSerialize(GridPoint2 _model, Dictionary<string, fsData> _serialized)
        {
            fsResult result = fsResult.Success;
            result += SerializeMember(_serialized, null, "X", _model.X);
            result += SerializeMember(_serialized, null, "Y", _model.Y);
            return result;
        }

        protected override fsResult DoDeserialize(Dictionary<string, fsData> _data, ref GridPoint2 _model)
        {
            fsResult result = fsResult.Success;
            int x;
            int y;
            result += DeserializeMember(_data, null, "X", out x);
            result += DeserializeMember(_data, null, "Y", out y);
            _model = new GridPoint2(x, y);
            return result;
        }
    }
}
