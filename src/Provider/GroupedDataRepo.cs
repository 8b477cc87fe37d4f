/*
 * Generic keyed store in which each entry has a unique id and belongs to one or more named groups;
 * the command, event type and state catalogs build on it. Subclasses fill it from their
 * constructors, using either ready-made (id, data) pairs or a two-column string table. Callers
 * read a single entry by id or all entries in a group.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HardwarePack.MockSystem.Provider
{
    public abstract class GroupedDataRepo<T>
    {
        /// <summary>
        /// One zero-length array shared through Empty, so callers that need no data cause no new
        /// allocation.
        /// </summary>
        private readonly T[] _empty = new T[] { };
        public IEnumerable<T> Empty => _empty;

        protected readonly IDictionary<string, GroupedData> _data = new Dictionary<string, GroupedData>();

        protected GroupedDataRepo() { }

        #region Methods for inserting data

        // Insert custom data object
        protected void InsertEntries(IEnumerable<Tuple<string, T>> entries, params string[] groups)
        {
            foreach (var entry in entries)
            {
                string id = entry.Item1;
                T data = entry.Item2;
                // A duplicate id throws partway through, and entries from the same call that were
                // already added stay in the repo.
                if (_data.ContainsKey(id))
                {
                    throw new Exception($"Detected duplicated data with ID <{id}> is inserted to repo.");
                }

                var groupedData = new GroupedData(data, groups);
                _data.Add(id, groupedData);
            }
        }

        // Use string array to create data, and use the first two columns to be ID and Name.
        protected void InsertEntries(object data, params string[] groups)
        {
            IEnumerable<Tuple<string, T>> entries = ConvertData(data);
            InsertEntries(entries, groups);
        }

        /// <summary>
        /// Yields lazily, so each row is converted as InsertEntries consumes it. T needs a public
        /// constructor taking two strings, id and name, or Activator.CreateInstance throws.
        /// </summary>
        protected virtual IEnumerable<Tuple<string, T>> ConvertData(object data)
        {
            string[,] unboxedData = data as string[,];
            for (int i = 0; i < unboxedData.GetLength(0); i++)
            {
                string id = unboxedData[i, 0];
                string name = unboxedData[i, 1];
                T newData = (T)Activator.CreateInstance(typeof(T), id, name);
                yield return Tuple.Create(id, newData);
            }
        }

        #endregion Methods for inserting data

        #region Methods for querying data

        /// <summary>
        /// An unknown id returns default(T), which is null for the reference types stored here,
        /// instead of throwing.
        /// </summary>
        public virtual T GetData(string id)
        {
            if (!_data.ContainsKey(id))
            {
                return default;
            }

            return _data[id].Data;
        }

        /// <summary>
        /// Lazy query over the live dictionary; a group that no entry carries yields an empty
        /// sequence.
        /// </summary>
        public virtual IEnumerable<T> GetDataOfGroup(string group)
        {
            return _data.Values
                .Where(x => x.Groups.Contains(group))
                .Select(x => x.Data);
        }

        #endregion Methods for querying data

        #region Internal classes

        protected class GroupedData
        {
            private readonly ISet<string> _groups = new HashSet<string>();

            public T Data { get; }
            public IEnumerable<string> Groups => _groups;

            /// <summary>
            /// Duplicate group names collapse into one entry in the set.
            /// </summary>
            public GroupedData(T data, params string[] groups)
            {
                Data = data;
                foreach (var group in groups)
                {
                    _groups.Add(group);
                }
            }
        }

        #endregion Internal classes
    }
}
