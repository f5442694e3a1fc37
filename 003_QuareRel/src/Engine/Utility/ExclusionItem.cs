/*
 * A plain mutable struct of four public fields; assigning or passing it copies all four.
 */
namespace QuareRel.Engine.Utility
{
    public struct ExclusionItem
    {
        public string Path;
        public int includeSub;
        public int type;
        public string mask;
    }
}
