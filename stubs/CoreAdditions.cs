/*
 * Stand-in for the maker's Core.Additions package: argument checks, the exception for members a
 * framework lacks, and the registry that pairs unified wrappers with native objects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Evsanix.DataCapture.Core.Additions
{
    public class NotImplementedInFrameworkException : NotImplementedException
    {
        public NotImplementedInFrameworkException()
            : base("This member is not implemented in the current framework.")
        {
        }
    }

    public static class ArgumentValidation
    {
        public static NotImplementedInFrameworkException NotImplementedInReferenceAssembly() => new();

        public static T RequireNotNull<T>(this T? value, string name) where T : class
            => value ?? throw new ArgumentNullException(name);
    }

    /// <summary>
    /// Maps a key object, by identity, to a value; a later Add for the same key replaces.
    /// </summary>
    public static class DependencyRegistry<T> where T : class
    {
        private static readonly ConditionalWeakTable<object, T> entries = new();

        public static void Add(object key, T value) => entries.AddOrUpdate(key, value);

        public static T Get(object key) => TryGet(key, out T? value)
            ? value : throw new KeyNotFoundException($"No {typeof(T).Name} is registered for {key}.");

        public static bool TryGet(object key, [NotNullWhen(true)] out T? value) => entries.TryGetValue(key, out value);
    }
}
