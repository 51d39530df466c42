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
    /// thread pool. A work item is never left waiting behind a busy thread; threads end when no work is queued.
    /// </summary>
    public sealed class ThreadGroup : IDisposable
    {
        readonly string _name;
        readonly object _lock = new object();
        readonly Queue<(WaitCallback Callback, object State)> _workItems = new Queue<(WaitCallback, object)>();
        int _threadNumber;
        bool _disposed;

        /// <param name="name">The name of the group; its threads are named after it.</param>
        /// <param name="maximumThreads">Not used: the group runs as many threads at once as there is work for.</param>
        public ThreadGroup(string name, int maximumThreads)
        {
            _name = name;
        }

        /// <summary>
        /// Queues a work item and starts a new thread of the group; that thread, or another one of the group still
        /// running, runs it. An exception thrown by the work item is not caught, as with the thread pool.
        /// </summary>
        public void QueueUserWorkItem(WaitCallback callback, object state)
        {
            Thread thread;
            lock (_lock)
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(_name);
                }

                _workItems.Enqueue((callback, state));
                _threadNumber++;
                thread = new Thread(RunWorkItems) { IsBackground = true, Name = _name + " " + _threadNumber };
            }

            thread.Start();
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
                        return;
                    }
                    workItem = _workItems.Dequeue();
                }

                workItem.Callback(workItem.State);
            }
        }
    }

    /// <summary>
    /// Creates the utilities of this library.
    /// </summary>
    public static class UtilitiesFactory
    {
        /// <param name="includeAllTypes">Not used: the analyzer finds only the types that differ from their declared member or element type.</param>
        public static KnownTypesAnalyzer CreateKnownTypesAnalyzer(bool includeAllTypes)
        {
            return new KnownTypesAnalyzer();
        }
    }

    /// <summary>
    /// Finds the types that a DataContractSerializer must be told about to serialize an object graph: the runtime
    /// types that differ from their declared member or element type. Walks public and non-public instance fields
    /// (leaving out [NonSerialized] ones), array elements and collection elements (dictionary keys and values),
    /// each object once. It does not look inside delegates, reflection objects, or types of the framework itself
    /// other than arrays and collections.
    /// </summary>
    public sealed class KnownTypesAnalyzer
    {
        const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// Walks the graph below <paramref name="graph"/> and returns the runtime types found, or null where there are none.
        /// </summary>
        public IEnumerable<Type> GetKnownTypes(object graph)
        {
            if (graph == null)
            {
                return null;
            }

            var walk = new Walk();
            walk.Run(graph);
            return walk.KnownTypes.Count > 0 ? walk.KnownTypes : null;
        }

        sealed class Walk
        {
            readonly HashSet<object> _visited = new HashSet<object>(ReferenceComparer.Instance);
            readonly HashSet<Type> _found = new HashSet<Type>();
            readonly Stack<object> _pending = new Stack<object>();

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
                if (type != declaredType && type != Nullable.GetUnderlyingType(declaredType) && _found.Add(type))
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
