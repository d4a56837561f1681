/*
 * Looks up six integers (left, right, top, bottom, width and height) for a scene ID and returns
 * them in a UITextureResData. getMapResData allocates a new object on every call and fills it from
 * a hard-coded switch, so no state carries over between calls. IDs that hit an empty case, and any
 * ID that is not listed, come back with every field at its zero initializer. Many IDs repeat
 * another ID's values in their own separate block, so editing one ID does not change its copies.
 */
using UnityEngine;

namespace SSJJ.Map
{
    /// <summary>
    /// Holds no fields, and its one static method is the whole lookup, so callers never create an
    /// instance. The class has default internal access, while the type it returns is public.
    /// </summary>
    class MapData
    {
        /// <summary>
        /// Matches the exact integer in a switch with no range check. Negative, zero or very large
        /// IDs are legal input and fall through to the default branch. For example,
        /// getMapResData(15) yields left 37, right 28, top 29, bottom 38, width 1068 and height
        /// 584, while getMapResData(0) yields six zeros.
        /// </summary>
        static public UITextureResData getMapResData(int sceneID)
        {
            // Each call creates a fresh object and every case writes literals rather than reading
            // shared state. A caller may therefore change the fields it gets back without
            // affecting what the next call for the same ID returns.
            UITextureResData textureResData = new UITextureResData();

            // Case labels are unique integers, so their order on the page does not matter. Cases
            // 67, 78 and 97 sit between 50 and 51, and the 9000-range IDs come before the empty
            // cases, yet each ID still reaches only its own block. Adding a label that already
            // exists is a compile error.
            switch (sceneID)
            {
                // Every filled case assigns all six fields, so no zero initializer shows through
                // for a listed ID. A new case that skipped a field would leave that field at 0.
                case 1:
                    textureResData.left = 0;
                    textureResData.right = 18;
                    textureResData.top = 19;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Same six values as case 38, written out separately.
                case 2:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 38;
                    textureResData.bottom = 40;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Same values as cases 101 and 102. The three blocks are independent copies, so a
                // change here reaches neither of the others.
                case 3:
                    textureResData.left = 44;
                    textureResData.right = 44;
                    textureResData.top = 41;
                    textureResData.bottom = 41;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // One of four IDs, with 17, 34 and 48, whose left, right, top and bottom are all 0
                // while width and height are not. It is also the only ID with the 603 by 617 size.
                case 4:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 603;
                    textureResData.height = 617;
                    break;
                // Identical to case 25. Its top of 170 is the largest top value in the table,
                // shared only with that copy.
                case 5:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 170;
                    textureResData.bottom = 151;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 6:
                    textureResData.left = 87;
                    textureResData.right = 81;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Identical to case 44.
                case 7:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 40;
                    textureResData.bottom = 41;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 8:
                    textureResData.left = 0;
                    textureResData.right = 8;
                    textureResData.top = 13;
                    textureResData.bottom = 15;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Unlike most entries, all four edge values are nonzero here. Left and right
                // differ (60 against 75), and so do top and bottom (60 against 35).
                case 9:
                    textureResData.left = 60;
                    textureResData.right = 75;
                    textureResData.top = 60;
                    textureResData.bottom = 35;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 10:
                    textureResData.left = 0;
                    textureResData.right = 14;
                    textureResData.top = 18;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Identical to case 22.
                case 11:
                    textureResData.left = 22;
                    textureResData.right = 24;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 12:
                    textureResData.left = 43;
                    textureResData.right = 44;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 13:
                    textureResData.left = 122;
                    textureResData.right = 132;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 14:
                    textureResData.left = 50;
                    textureResData.right = 48;
                    textureResData.top = 19;
                    textureResData.bottom = 23;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Width 1068 is the largest width in the table, close to twice the 550 that most
                // IDs use. Height 584 also departs from 550.
                case 15:
                    textureResData.left = 37;
                    textureResData.right = 28;
                    textureResData.top = 29;
                    textureResData.bottom = 38;
                    textureResData.width = 1068;
                    textureResData.height = 584;
                    break;
                case 16:
                    textureResData.left = 168;
                    textureResData.right = 181;
                    textureResData.top = 18;
                    textureResData.bottom = 11;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Shares its values with cases 34 and 48: four zero edges and a 666 by 541 size.
                case 17:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 666;
                    textureResData.height = 541;
                    break;
                // Identical to case 35.
                case 18:
                    textureResData.left = 105;
                    textureResData.right = 106;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // The 495 by 495 size is one of only two square sizes other than 550 by 550; case
                // 50 uses 545 by 545.
                case 19:
                    textureResData.left = 100;
                    textureResData.right = 118;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 495;
                    textureResData.height = 495;
                    break;
                case 20:
                    textureResData.left = 30;
                    textureResData.right = 31;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 21:
                    textureResData.left = 120;
                    textureResData.right = 122;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 22:
                    textureResData.left = 22;
                    textureResData.right = 24;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 23:
                    textureResData.left = 77;
                    textureResData.right = 74;
                    textureResData.top = 15;
                    textureResData.bottom = 14;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 24:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 50;
                    textureResData.bottom = 55;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Same values as case 5, kept as its own copy, so each must be edited on its own.
                case 25:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 170;
                    textureResData.bottom = 151;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 26:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 63;
                    textureResData.bottom = 69;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 27:
                    textureResData.left = 161;
                    textureResData.right = 175;
                    textureResData.top = 10;
                    textureResData.bottom = 11;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 28:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 49;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 29:
                    textureResData.left = 6;
                    textureResData.right = 6;
                    textureResData.top = 73;
                    textureResData.bottom = 91;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 30:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 47;
                    textureResData.bottom = 48;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 31:
                    textureResData.left = 0;
                    textureResData.right = 3;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 32:
                    textureResData.left = 145;
                    textureResData.right = 162;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 33:
                    textureResData.left = 99;
                    textureResData.right = 89;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Repeats case 17's zero edges and 666 by 541 size.
                case 34:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 666;
                    textureResData.height = 541;
                    break;
                // Copy of case 18's values.
                case 35:
                    textureResData.left = 105;
                    textureResData.right = 106;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 36:
                    textureResData.left = 58;
                    textureResData.right = 67;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 37:
                    textureResData.left = 0;
                    textureResData.right = 4;
                    textureResData.top = 50;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Copy of case 2's values.
                case 38:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 38;
                    textureResData.bottom = 40;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 39:
                    textureResData.left = 0;
                    textureResData.right = 7;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 40:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 10;
                    textureResData.bottom = 13;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 41:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 12;
                    textureResData.bottom = 14;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Cases 42 and 43 are identical and adjacent, but they remain two separate blocks.
                case 42:
                    textureResData.left = 0;
                    textureResData.right = 8;
                    textureResData.top = 80;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 43:
                    textureResData.left = 0;
                    textureResData.right = 8;
                    textureResData.top = 80;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Copy of case 7's values.
                case 44:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 40;
                    textureResData.bottom = 41;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 45:
                    textureResData.left = 168;
                    textureResData.right = 167;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Same values as cases 9003 and 9004.
                case 46:
                    textureResData.left = 55;
                    textureResData.right = 49;
                    textureResData.top = 4;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Width 700 with height 550 makes this entry wider than it is tall.
                case 47:
                    textureResData.left = 0;
                    textureResData.right = 9;
                    textureResData.top = 12;
                    textureResData.bottom = 11;
                    textureResData.width = 700;
                    textureResData.height = 550;
                    break;
                // Third copy of the zero-edge 666 by 541 entry, after cases 17 and 34.
                case 48:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 666;
                    textureResData.height = 541;
                    break;
                case 49:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 126;
                    textureResData.bottom = 107;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // The 545 by 545 size is the other non-550 square besides case 19's 495.
                case 50:
                    textureResData.left = 80;
                    textureResData.right = 88;
                    textureResData.top = 30;
                    textureResData.bottom = 50;
                    textureResData.width = 545;
                    textureResData.height = 545;
                    break;
                // Placed out of numeric order; switch dispatch does not depend on position, so 67
                // is still matched. It is the only entry pairing width 550 with a smaller height,
                // 520.
                case 67:
                    textureResData.left = 18;
                    textureResData.right = 18;
                    textureResData.top = 154;
                    textureResData.bottom = 133;
                    textureResData.width = 550;
                    textureResData.height = 520;
                    break;
                // Out of order like 67. Its width of 505 is below its height of 550.
                case 78:
                    textureResData.left = 40;
                    textureResData.right = 35;
                    textureResData.top = 64;
                    textureResData.bottom = 38;
                    textureResData.width = 505;
                    textureResData.height = 550;
                    break;
                // The smallest size in the table, 279 by 458, and one of the entries whose height
                // exceeds its width.
                case 97: //NPC 
                    textureResData.left = 70;
                    textureResData.right = 65;
                    textureResData.top = 32;
                    textureResData.bottom = 46;
                    textureResData.width = 279;
                    textureResData.height = 458;
                    break;
                // Numeric order resumes here after the 67, 78 and 97 blocks.
                case 51:
                    textureResData.left = 67;
                    textureResData.right = 58;
                    textureResData.top = 28;
                    textureResData.bottom = 10;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 52:
                    textureResData.left = 73;
                    textureResData.right = 72;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 53:
                    textureResData.left = 77;
                    textureResData.right = 78;
                    textureResData.top = 17;
                    textureResData.bottom = 41;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Same values as case 9999.
                case 54:
                    textureResData.left = 15;
                    textureResData.right = 15;
                    textureResData.top = 114;
                    textureResData.bottom = 116;
                    textureResData.width = 522;
                    textureResData.height = 550;
                    break;
                // Left 178 and right 200 are the largest left and right values in the table.
                case 55:
                    textureResData.left = 178;
                    textureResData.right = 200;
                    textureResData.top = 0;
                    textureResData.bottom = 3;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // The only entry whose sole nonzero edge value is left.
                case 56:
                    textureResData.left = 4;
                    textureResData.right = 0;
                    textureResData.top = 0;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 57:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 4;
                    textureResData.bottom = 4;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 58:
                    textureResData.left = 31;
                    textureResData.right = 43;
                    textureResData.top = 16;
                    textureResData.bottom = 10;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 59:
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 46;
                    textureResData.bottom = 40;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 60:
                    textureResData.left = 0;
                    textureResData.right = 17;
                    textureResData.top = 33;
                    textureResData.bottom = 33;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 61:
                    textureResData.left = 12;
                    textureResData.right = 0;
                    textureResData.top = 59;
                    textureResData.bottom = 45;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Cases 101 and 102 repeat case 3's values exactly.
                case 101:
                    textureResData.left = 44;
                    textureResData.right = 44;
                    textureResData.top = 41;
                    textureResData.bottom = 41;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 102:
                    textureResData.left = 44;
                    textureResData.right = 44;
                    textureResData.top = 41;
                    textureResData.bottom = 41;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Cases 9001 and 9002 carry identical values, both with width 630.
                case 9001: //PK1V1_Map
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 162;
                    textureResData.bottom = 130;
                    textureResData.width = 630;
                    textureResData.height = 550;
                    break;
                case 9002: //PK2V2_Map
                    textureResData.left = 0;
                    textureResData.right = 0;
                    textureResData.top = 162;
                    textureResData.bottom = 130;
                    textureResData.width = 630;
                    textureResData.height = 550;
                    break;
                // Cases 9003 and 9004 repeat case 46's values.
                case 9003: //PK2V2_Map2
                    textureResData.left = 55;
                    textureResData.right = 49;
                    textureResData.top = 4;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                case 9004: //PK2V2_Map3
                    textureResData.left = 55;
                    textureResData.right = 49;
                    textureResData.top = 4;
                    textureResData.bottom = 0;
                    textureResData.width = 550;
                    textureResData.height = 550;
                    break;
                // Copy of case 54's values.
                case 9999:
                    textureResData.left = 15;
                    textureResData.right = 15;
                    textureResData.top = 114;
                    textureResData.bottom = 116;
                    textureResData.width = 522;
                    textureResData.height = 550;
                    break;
                // Each of these labels breaks without assigning anything, so the result matches
                // the default branch: all six fields at 0.
                case 62:   //留空位
                    break;
                case 63:   //留空位
                    break;
                case 64:   //留空位
                    break;
                case 65:   //留空位
                    break;
                case 66:   //留空位
                    break;
                case 68:   //留空位
                    break;
                case 69:   //留空位
                    break;
                case 70:   //留空位
                    break;
                case 71:   //留空位
                    break;
                case 72:   //留空位
                    break;
                case 73:   //留空位
                    break;
                case 74:   //留空位
                    break;
                case 75:   //留空位
                    break;
                case 76:   //留空位
                    break;
                case 77:   //留空位
                    break;
                case 79:   //留空位
                    break;
                case 80:   //留空位
                    break;
                case 81:   //留空位
                    break;
                case 82:   //留空位
                    break;
                case 83:   //留空位
                    break;
                case 84:   //留空位
                    break;
                case 85:   //留空位
                    break;
                case 86:   //留空位
                    break;
                case 87:   //留空位
                    break;
                case 88:   //留空位
                    break;
                case 89:   //留空位
                    break;
                case 90:   //留空位
                    break;
                case 91:   //留空位
                    break;
                case 92:   //留空位
                    break;
                case 93:   //留空位
                    break;
                case 94:   //留空位
                    break;
                case 95:   //留空位
                    break;
                case 96:   //留空位
                    break;
                case 98:   //留空位
                    break;
                case 99:   //留空位
                    break;
                case 100:  //留空位
                    break;
                // Any ID not listed, including negative ones, lands here and gets zeros. Every
                // filled case sets width to at least 279, so a width of 0 comes only from this
                // path or the empty cases above.
                default:
                    break;
            }

            // Never null, because the object created at the top is returned on every path.
            return textureResData;
        }
    }

    /// <summary>
    /// A plain container with public mutable fields and no behaviour. It is filled only by direct
    /// field assignment, and every field starts at 0.
    /// </summary>
    public class UITextureResData
    {
        /// <summary>
        /// The explicit zero initializers match the int default, so a new instance reads as all
        /// zeros until getMapResData overwrites its fields.
        /// </summary>
        public int left    = 0;
        public int right   = 0;
        public int top     = 0;
        public int bottom  = 0;
        public int width   = 0;
        public int height  = 0;
    }
}
