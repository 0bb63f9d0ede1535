namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Represents a helper that keeps the width of a child control fitted to its scrollable
    /// container and lets the container scroll horizontally below the child's minimum width.
    /// </summary>
    public interface IAutoHorizontalScrollResizer
    {
    }
}
