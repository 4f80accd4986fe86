/*
 * Photoshop scripting enums whose values are passed as-is to Photoshop's COM interface.
 */
#pragma warning disable 0108, 0114, 1591

namespace Photoshop
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeIdentifier names the library GUID and type, so this enum is treated as equivalent to the
    /// library's own; the numeric values are what Photoshop receives and must not change.
    /// </summary>
    [TypeIdentifier("e891ee9a-d0ae-4cb4-8871-f92c0109f18e", "Photoshop.PsDialogModes")]
    public enum PsDialogModes
    {
        psDisplayAllDialogs = 1,
        psDisplayErrorDialogs = 2,
        psDisplayNoDialogs = 3
    }

    [TypeIdentifier("e891ee9a-d0ae-4cb4-8871-f92c0109f18e", "Photoshop.PsExtensionType")]
    public enum PsExtensionType
    {
        psLowercase = 2,
        psUppercase = 3
    }

    [TypeIdentifier("e891ee9a-d0ae-4cb4-8871-f92c0109f18e", "Photoshop.PsFormatOptionsType")]
    public enum PsFormatOptionsType
    {
        psStandardBaseline = 1,
        psOptimizedBaseline = 2,
        psProgressive = 3
    }

    [TypeIdentifier("e891ee9a-d0ae-4cb4-8871-f92c0109f18e", "Photoshop.PsSaveOptions")]
    public enum PsSaveOptions
    {
        psSaveChanges = 1,
        psDoNotSaveChanges = 2,
        psPromptToSaveChanges = 3
    }
}

#pragma warning restore 0108, 0114, 1591
