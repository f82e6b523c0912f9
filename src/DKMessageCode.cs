/*
 * Message codes as enum members. Their values follow declaration order from zero, so inserting a
 * member renumbers every member after it.
 */
namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public enum DKMessageCode
    {
        I_CMN_S_001,
        I_CMN_S_002,
        W_CMN_S_001,
        WYN_CMN_S_002,
        WYN_CMN_S_003,

        W_CMN_S_004,
        W_CMN_S_005,
        W_CMN_S_006,
        W_CMN_C_001,
        W_CMN_C_002,
        W_CMN_C_003,
        W_CMN_C_004,
        W_CMN_C_005,
        W_CMN_C_006,

        E_CMN_S_001,
        E_CMN_C_001
    }
}
