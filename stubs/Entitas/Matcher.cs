// Stand-in for Entitas' matchers (AllOf / AnyOf / NoneOf over component indices), written from the game's callers.
using System.Collections.Generic;
using System.Linq;

namespace Entitas
{
    public interface IMatcher<TEntity> where TEntity : Entity
    {
        /// <summary>
        /// Every component index the matcher looks at.
        /// </summary>
        int[] indices { get; }

        bool Matches(TEntity _entity);
    }

    /// <summary>
    /// Unlike Entitas, where an any-of matcher also offers NoneOf, this stub's any-of interface
    /// adds no members.
    /// </summary>
    public interface IAnyOfMatcher<TEntity> : IMatcher<TEntity> where TEntity : Entity
    {
    }

    public interface IAllOfMatcher<TEntity> : IMatcher<TEntity> where TEntity : Entity
    {
        IMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] _matchers);
    }

    /// <summary>
    /// Equal when the all-of, any-of and none-of index sets are equal, so groups are shared
    /// between matchers built separately.
    /// </summary>
    public class Matcher<TEntity> : IAllOfMatcher<TEntity>, IAnyOfMatcher<TEntity> where TEntity : Entity
    {
        int[] allOfIndices = new int[0];
        int[] anyOfIndices = new int[0];
        int[] noneOfIndices = new int[0];
        int[] indicesCache;

        /// <summary>
        /// Used only to print the matcher.
        /// </summary>
        public string[] componentNames { get; set; }

        public int[] indices
        {
            get
            {
                if (indicesCache == null)
                {
                    indicesCache = Distinct(allOfIndices.Concat(anyOfIndices).Concat(noneOfIndices));
                }
                return indicesCache;
            }
        }

        public static IAllOfMatcher<TEntity> AllOf(params int[] _indices)
        {
            return new Matcher<TEntity> { allOfIndices = Distinct(_indices) };
        }

        /// <summary>
        /// Entitas throws when a matcher passed here has other than one index; this stub merges all
        /// their indices without that check.
        /// </summary>
        public static IAllOfMatcher<TEntity> AllOf(params IMatcher<TEntity>[] _matchers)
        {
            return new Matcher<TEntity> { allOfIndices = Merge(_matchers), componentNames = NamesOf(_matchers) };
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] _matchers)
        {
            return new Matcher<TEntity> { anyOfIndices = Merge(_matchers), componentNames = NamesOf(_matchers) };
        }

        /// <summary>
        /// Entitas sets the none-of indices on the same matcher and returns it; this stub builds a
        /// new matcher and leaves this one unchanged.
        /// </summary>
        public IMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] _matchers)
        {
            return new Matcher<TEntity>
            {
                allOfIndices = allOfIndices,
                anyOfIndices = anyOfIndices,
                noneOfIndices = Merge(_matchers),
                componentNames = componentNames ?? NamesOf(_matchers)
            };
        }

        public bool Matches(TEntity _entity)
        {
            return allOfIndices.All(_entity.HasComponent)
                && (anyOfIndices.Length == 0 || anyOfIndices.Any(_entity.HasComponent))
                && !noneOfIndices.Any(_entity.HasComponent);
        }

        public override bool Equals(object _other)
        {
            var other = _other as Matcher<TEntity>;
            return other != null
                && allOfIndices.SequenceEqual(other.allOfIndices)
                && anyOfIndices.SequenceEqual(other.anyOfIndices)
                && noneOfIndices.SequenceEqual(other.noneOfIndices);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (var index in allOfIndices)
            {
                hash = hash * 31 + index;
            }
            hash = hash * 31 + 1;
            foreach (var index in anyOfIndices)
            {
                hash = hash * 31 + index;
            }
            hash = hash * 31 + 2;
            foreach (var index in noneOfIndices)
            {
                hash = hash * 31 + index;
            }
            return hash;
        }

        public override string ToString()
        {
            return Part("AllOf", allOfIndices) + Part(".AnyOf", anyOfIndices) + Part(".NoneOf", noneOfIndices);
        }

        string Part(string _prefix, int[] _indices)
        {
            if (_indices.Length == 0)
            {
                return "";
            }
            var names = _indices.Select(_i => componentNames != null && _i < componentNames.Length ? componentNames[_i] : _i.ToString());
            return _prefix + "(" + string.Join(", ", names) + ")";
        }

        static int[] Distinct(IEnumerable<int> _indices)
        {
            return _indices.Distinct().OrderBy(_i => _i).ToArray();
        }

        static int[] Merge(IMatcher<TEntity>[] _matchers)
        {
            return Distinct(_matchers.SelectMany(_m => _m.indices));
        }

        static string[] NamesOf(IMatcher<TEntity>[] _matchers)
        {
            return _matchers.OfType<Matcher<TEntity>>().Select(_m => _m.componentNames).FirstOrDefault(_n => _n != null);
        }
    }
}
