/*
 * Walks the reference graph of an assembly breadth first. Each reference is loaded once, by full
 * name, and a loaded one is queued so that its own references are walked too. Failures are
 * gathered rather than thrown at once, so a single exception at the end lists every assembly that
 * could not be loaded.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace IXRANEX.RuntimeChecks
{
    public static class ReferenceChecker
    {
        /// <summary>
        /// Loads every assembly that <paramref name="assembly"/> references, and theirs; throws
        /// naming those that can't be loaded.
        /// </summary>
        public static void VerifyAllReferencesExistsAndLoadThem(Assembly assembly)
        {
            // Seeding the set with the root's full name keeps a reference cycle back to the root
            // from loading it again; Add returning false then skips any name already seen, loaded
            // or failed.
            var visited = new HashSet<string> { assembly.FullName };
            var failed = new List<string>();
            var pending = new Queue<Assembly>();
            pending.Enqueue(assembly);
            while (pending.Count > 0)
            {
                foreach (var reference in pending.Dequeue().GetReferencedAssemblies())
                {
                    if (!visited.Add(reference.FullName))
                        continue;
                    try
                    {
                        pending.Enqueue(Assembly.Load(reference));
                    }
                    catch (Exception ex)
                    {
                        // A reference that fails is recorded but not queued, so its own references
                        // are never walked; the walk goes on with the rest.
                        failed.Add(reference.FullName + " (" + ex.Message + ")");
                    }
                }
            }
            if (failed.Count > 0)
                throw new InvalidOperationException("These referenced assemblies can't be loaded:" + Environment.NewLine + string.Join(Environment.NewLine, failed));
        }
    }
}
