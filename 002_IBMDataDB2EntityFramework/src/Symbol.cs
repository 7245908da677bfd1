/*
 * Symbol stands for a named extent or column during SQL generation and writes its current name as
 * a quoted identifier, while SymbolTable resolves names through a stack of nested scopes. Renaming
 * happens only when a symbol is written: if NeedsRenaming is set, a fresh name is chosen against
 * the generator's shared AllColumnNames counts and the flag is cleared, so later writes reuse that
 * name.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Common.Utils;
using System.Globalization;
using System.Data.Entity;

namespace IBM.Data.DB2.EntityFramework
{
    internal class Symbol : ISqlFragment
    {
        internal Dictionary<string, Symbol> Columns { get { return columns; } }
        /// <summary>
        /// Child column symbols keyed by name, matched with current-culture case-insensitive
        /// comparison.
        /// </summary>
        private Dictionary<string, Symbol> columns = new Dictionary<string, Symbol>(StringComparer.CurrentCultureIgnoreCase);

        internal bool NeedsRenaming
        {
            get { return needsRenaming; }
            set { needsRenaming = value; }
        }
        private bool needsRenaming = false;

        internal bool IsUnnest
        {
            get { return isUnnest; }
            set { isUnnest = value; }
        }
        private bool isUnnest = false;

        internal bool IsExplicitColumnNamesNeededInSetOperatorExtent
        {
            get { return isExplicitColumnNamesNeededInSetOperatorExtent; }
            set { isExplicitColumnNamesNeededInSetOperatorExtent = value; }
        }
        private bool isExplicitColumnNamesNeededInSetOperatorExtent = false;

        /// <summary>
        /// Returns the original, non-uniquefied name
        /// </summary>
        public string Name { get { return name; } }
        private string name;

        /// <summary>
        /// Returns the current name of the symbol, generally unique
        /// </summary>
        public string NewName
        {
            get { return newName; }
            set { newName = value; }
        }
        private string newName;

        internal TypeUsage Type { get { return type; } set { type = value; } }
        private TypeUsage type;

        /// <summary>
        /// NewName starts equal to Name, so a symbol that is never renamed writes its given name.
        /// </summary>
        public Symbol(string name, TypeUsage type)
        {
            this.name = name;
            this.newName = name;
            this.Type = type;
        }

        public void WriteSql(SqlWriter writer, SqlGenerator sqlGenerator)
        {
            if (this.NeedsRenaming)
            {
                string newName;
                // The count stored under the current name is the last suffix used, and counting
                // resumes from it; for example, Name "ID" with count 0 tries "ID1", then "ID2" if
                // "ID1" is already registered.
                int lastNum = sqlGenerator.AllColumnNames[this.NewName];
                do
                {
                    lastNum++;
                    newName = this.Name + lastNum.ToString(CultureInfo.InvariantCulture);
                } while (sqlGenerator.AllColumnNames.ContainsKey(newName));

                // Storing the suffix back under the old name lets the next rename skip taken
                // suffixes, and registering the new name with 0 reserves it.
                sqlGenerator.AllColumnNames[NewName] = lastNum;
                this.NeedsRenaming = false;
                this.NewName = newName;
                sqlGenerator.AllColumnNames[newName] = 0;
            }
            writer.Write(SqlGenerator.QuoteIdentifier(this.NewName, sqlGenerator.m_manifest.isEFCaseSensitive));

            // If this symbol is referenced in a Set Operation's column list, we need to include explicit column aliases
            // so that the output is indifferent to the names of the columns in the relation.
            if (this.IsExplicitColumnNamesNeededInSetOperatorExtent &&
                writer.ToString().EndsWith(" AS " + this.NewName, StringComparison.OrdinalIgnoreCase)
                && (this.Type != null))
            {
                // Appends the type's property names after the alias, giving for example "AS T(A,
                // B)", but only when the text written so far ends in that alias and a type is set.
                string separator = "";
                writer.Write("(");
                foreach (EdmProperty c in MetadataHelpers.GetProperties(Type))
                {
                    writer.Write(separator);
                    writer.Write(c.Name);
                    separator = ", ";
                }
                writer.Write(")");
            }
        }
    }

    /// <summary>
    /// EnterScope pushes an empty case-insensitive map and ExitScope pops the innermost one, so the
    /// two calls must be paired.
    /// </summary>
    internal sealed class SymbolTable
    {
        internal void EnterScope()
        {
            symbols.Add(new Dictionary<string, Symbol>(StringComparer.OrdinalIgnoreCase));
        }

        internal void ExitScope()
        {
            symbols.RemoveAt(symbols.Count - 1);
        }

        internal void Add(string name, Symbol value)
        {
            // Writes into the innermost scope and replaces any same-named symbol there; with no
            // scope entered, the index -1 throws.
            symbols[symbols.Count - 1][name] = value;
        }

        internal Symbol Lookup(string name)
        {
            // Searches from the innermost to the outermost scope, so inner names hide outer ones;
            // null means no scope holds the name.
            for (int i = symbols.Count - 1; i >= 0; i--)
            {
                if (symbols[i].ContainsKey(name))
                {
                    return symbols[i][name];
                }
            }
            return null;
        }

        private List<Dictionary<string, Symbol>> symbols = new List<Dictionary<string, Symbol>>();

    }
}
