/*
 * Popover placement sides; Below equals Bottom and Above equals Top.
 */
namespace ZaldeRix.Core.Tours
{
    public enum PopoverSide { None, Bottom, Top, Right, Left, Below = Bottom, Above = Top }
}
