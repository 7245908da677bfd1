/*
 * A single flag, 1; zero means that no flag is set.
 */
using System;

namespace IBM.Data.Prireria
{
[Flags]
internal enum RowStatus
{
m_isAddedRow = 1
}}
