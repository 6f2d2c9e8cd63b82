namespace ZaldeRix.Core.Tours
{
    public enum PopoverSide { None, Bottom, Top, Right, Left }
}
