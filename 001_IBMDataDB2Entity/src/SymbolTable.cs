using System;
using System.Collections.Generic;

namespace IBM.Data.DB2.Entity
{
    /// <summary>
    /// A simple implementation of symbol table. Symbol table is a stack of namespaces (or scopes), each of which is a map of name to Symbol.
    /// Names are looked up case-insensitively, innermost scope first.
    /// </summary>
    internal sealed class SymbolTable
    {
        /// <summary>
        /// Pushes a new innermost scope. Every EnterScope must be paired with an ExitScope, or
        /// later names land in the wrong scope.
        /// </summary>
        internal void EnterScope()
        {
            symbols.Add(new Dictionary<string, Symbol>(StringComparer.OrdinalIgnoreCase));
        }

        internal void ExitScope()
        {
            // Throws if no scope is open; the table starts empty.
            symbols.RemoveAt(symbols.Count - 1);
        }

        internal void Add(string name, Symbol value)
        {
            // Writes to the innermost scope and throws if none is open. A duplicate name in that
            // scope replaces the earlier symbol, while outer scopes stay untouched and are only
            // shadowed.
            symbols[symbols.Count - 1][name] = value;
        }

        internal Symbol Lookup(string name)
        {
            // Searches from the innermost scope out, so an inner name hides an outer one of the
            // same name regardless of case.
            for (int i = symbols.Count - 1; i >= 0; i--)
            {
                if (symbols[i].ContainsKey(name))
                {
                    return symbols[i][name];
                }
            }
            // Null means no open scope has the name, including when the table has no scopes at
            // all.
            return null;
        }

        private List<Dictionary<string, Symbol>> symbols = new List<Dictionary<string, Symbol>>();
    }
}
