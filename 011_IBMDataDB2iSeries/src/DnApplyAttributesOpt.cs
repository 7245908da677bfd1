/*
 * Picks which attribute an MpDcApplyAttributes value carries. Its short underlying type matches
 * that struct's short whichAttribute field at offset 0, and each member names which overlaid field
 * at offset 8 is meant.
 */
namespace IBM.Data.DB2.iSeries
{
    enum DnApplyAttributesOpt : short
    {
        DnSeteWLMCorrelator = 0,

        DnSetApplicationName = 1,

        DnSetClientAccounting = 2,

        DnSetClientUserID = 3,

        DnSetClientWorkstation = 4,

        DnSetClientProgramID = 5,

        DnSetConcurrentAccessResolution = 6,

        DnSetXmlCCSID = 7,

        DnSetXmlWhiteSpaceOption = 8,

        DnSetXmlDeclarationOption = 9,
    }
}
