// Stand-in for the OEMFDTContainer.Runtime.Utilities library: written from its callers in src/, not from the library.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading;

namespace OEMFDTContainer.Runtime.Utilities
{
    /// <summary>
    /// Runs queued work items on background threads of its own, named after the group, apart from the
    /// thread pool. A work item is never left waiting behind a busy thread unless the group is at its maximum.
    /// </summary>
    public sealed class ThreadGroup : IDisposable
    {
        readonly string _name;
        readonly int _maximumThreads;
        readonly object _lock = new object();
        readonly Queue<(WaitCallback Callback, object State)> _workItems = new Queue<(WaitCallback, object)>();
        int _runningThreads;
        int _threadNumber;
        bool _disposed;

        /// <param name="name">The name of the group; its threads are named after it.</param>
        /// <param name="maximumThreads">The most threads the group runs at once; 0 means no limit. Threads end when no work is queued.</param>
        public ThreadGroup(string name, int maximumThreads)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            if (maximumThreads < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(maximumThreads));
            }

            _name = name;
            _maximumThreads = maximumThreads;
        }

        /// <summary>
        /// Queues a work item; a free thread of the group runs it, or a new one if none is free and the maximum allows.
        /// An exception thrown by the work item is not caught, as with the thread pool.
        /// </summary>
        public void QueueUserWorkItem(WaitCallback callback, object state)
        {
            if (callback == null)
            {
                throw new ArgumentNullException(nameof(callback));
            }

            Thread thread = null;
            lock (_lock)
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(_name);
                }

                _workItems.Enqueue((callback, state));
                if (_maximumThreads == 0 || _runningThreads < _maximumThreads)
                {
                    _runningThreads++;
                    _threadNumber++;
                    thread = new Thread(RunWorkItems) { IsBackground = true, Name = _name + " " + _threadNumber };
                }
            }

            thread?.Start();
        }

        /// <summary>
        /// Stops accepting work. Work already queued still runs; then the threads end. Does not wait for them.
        /// </summary>
        public void Dispose()
        {
            lock (_lock)
            {
                _disposed = true;
            }
        }

        void RunWorkItems()
        {
            while (true)
            {
                (WaitCallback Callback, object State) workItem;
                lock (_lock)
                {
                    if (_workItems.Count == 0)
                    {
                        _runningThreads--;
                        return;
                    }
                    workItem = _workItems.Dequeue();
                }

                workItem.Callback(workItem.State);
            }
        }
    }

    /// <summary>
    /// Finds the types that a DataContractSerializer must be told about to serialize an object graph.
    /// </summary>
    public interface IKnownTypesAnalyzer
    {
        /// <summary>
        /// Walks the graph below <paramref name="graph"/> and returns the runtime types found, or null where there are none.
        /// </summary>
        IEnumerable<Type> GetKnownTypes(object graph);
    }

    /// <summary>
    /// Creates the utilities of this library.
    /// </summary>
    public static class UtilitiesFactory
    {
        /// <param name="includeAllTypes">True: every runtime type in the graph, the root's included; false: only those that differ from their declared member or element type.</param>
        public static IKnownTypesAnalyzer CreateKnownTypesAnalyzer(bool includeAllTypes)
        {
            return new KnownTypesAnalyzer(includeAllTypes);
        }
    }

    /// <summary>
    /// Walks public and non-public instance fields (leaving out [NonSerialized] ones), array elements and
    /// collection elements (dictionary keys and values), each object once. It does not look inside
    /// delegates, reflection objects, or types of the framework itself other than arrays and collections.
    /// </summary>
    sealed class KnownTypesAnalyzer : IKnownTypesAnalyzer
    {
        const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        readonly bool _includeAllTypes;

        internal KnownTypesAnalyzer(bool includeAllTypes)
        {
            _includeAllTypes = includeAllTypes;
        }

        public IEnumerable<Type> GetKnownTypes(object graph)
        {
            if (graph == null)
            {
                return null;
            }

            var walk = new Walk(_includeAllTypes);
            walk.Run(graph);
            return walk.KnownTypes.Count > 0 ? walk.KnownTypes : null;
        }

        sealed class Walk
        {
            readonly bool _includeAllTypes;
            readonly HashSet<object> _visited = new HashSet<object>(ReferenceComparer.Instance);
            readonly HashSet<Type> _found = new HashSet<Type>();
            readonly Stack<object> _pending = new Stack<object>();

            internal Walk(bool includeAllTypes)
            {
                _includeAllTypes = includeAllTypes;
            }

            internal List<Type> KnownTypes { get; } = new List<Type>();

            internal void Run(object graph)
            {
                Visit(graph, graph.GetType());
                while (_pending.Count > 0)
                {
                    VisitContents(_pending.Pop());
                }
            }

            void Visit(object value, Type declaredType)
            {
                if (value == null || value is Delegate || value is MemberInfo || value is Pointer)
                {
                    return;
                }

                Type type = value.GetType();
                if ((_includeAllTypes || (type != declaredType && type != Nullable.GetUnderlyingType(declaredType)))
                    && _found.Add(type))
                {
                    KnownTypes.Add(type);
                }

                if (!IsLeaf(type) && (type.IsValueType || _visited.Add(value)))
                {
                    _pending.Push(value);
                }
            }

            void VisitContents(object value)
            {
                Type type = value.GetType();

                if (value is Array array)
                {
                    Type elementType = type.GetElementType();
                    if (!IsLeaf(elementType))
                    {
                        foreach (object element in array)
                        {
                            Visit(element, elementType);
                        }
                    }
                    return;
                }

                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(KeyValuePair<,>))
                {
                    Type[] arguments = type.GetGenericArguments();
                    Visit(type.GetProperty("Key").GetValue(value), arguments[0]);
                    Visit(type.GetProperty("Value").GetValue(value), arguments[1]);
                    return;
                }

                // DataContractSerializer writes a type marked [DataContract] by its members even where it is a collection.
                if (!type.IsDefined(typeof(DataContractAttribute), false))
                {
                    if (value is IDictionary dictionary)
                    {
                        Type[] keyValue = GenericArguments(type, typeof(IDictionary<,>)) ?? new[] { typeof(object), typeof(object) };
                        IDictionaryEnumerator entries = dictionary.GetEnumerator();
                        while (entries.MoveNext())
                        {
                            Visit(entries.Key, keyValue[0]);
                            Visit(entries.Value, keyValue[1]);
                        }
                        return;
                    }

                    if (value is IEnumerable enumerable)
                    {
                        Type elementType = GenericArguments(type, typeof(IEnumerable<>))?[0] ?? typeof(object);
                        foreach (object element in enumerable)
                        {
                            Visit(element, elementType);
                        }
                        return;
                    }
                }

                if (IsFrameworkType(type))
                {
                    return;
                }

                for (Type level = type; level != null && level != typeof(object); level = level.BaseType)
                {
                    foreach (FieldInfo field in level.GetFields(InstanceFields))
                    {
                        if (!field.IsNotSerialized)
                        {
                            Visit(field.GetValue(value), field.FieldType);
                        }
                    }
                }
            }

            static Type[] GenericArguments(Type type, Type genericInterface)
            {
                foreach (Type candidate in type.GetInterfaces())
                {
                    if (candidate.IsGenericType && candidate.GetGenericTypeDefinition() == genericInterface)
                    {
                        return candidate.GetGenericArguments();
                    }
                }
                return null;
            }

            static bool IsLeaf(Type type)
            {
                return type.IsPrimitive || type.IsEnum || type.IsPointer || type == typeof(string) || type == typeof(decimal);
            }

            static bool IsFrameworkType(Type type)
            {
                string assemblyName = type.Assembly.GetName().Name;
                return assemblyName == "mscorlib" || assemblyName == "System" || assemblyName.StartsWith("System.", StringComparison.Ordinal);
            }
        }

        sealed class ReferenceComparer : IEqualityComparer<object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();

            bool IEqualityComparer<object>.Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            int IEqualityComparer<object>.GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
