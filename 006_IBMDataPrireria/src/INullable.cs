/*
 * A single read-only IsNull property that implementers must supply.
 */
namespace IBM.Data.Prireria
{
public interface INullable
{
bool IsNull
{
get;
}
}}
