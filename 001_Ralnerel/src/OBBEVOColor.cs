/*
 * Holds a fixed palette of Unity Colors built from 0–255 channel values and maps each
 * PlatformColor enum member to one entry of it. The static fields and arrays are filled once, when
 * the class is first used, through FloatColorValue, which divides each channel by 255. ChangeColor
 * is the lookup: a switch that picks either a standalone field or an array slot by the member's
 * position within its group, and returns a copy of that Color. The fields and arrays are public
 * and writable, so reassigning one at runtime changes what every later ChangeColor call returns.
 */
using UnityEngine;

public class OBBEVOColor
{
    /// <summary>
    /// Members carry no explicit values, so each gets its declaration position as its integer:
    /// levelTag0 is 0, levelTagDe0 is 6 and level0 is 12. Unity stores serialized enum fields by
    /// that integer. Inserting a member anywhere but the end shifts every later value and retargets
    /// colors already saved on components. Every declared member has a case in ChangeColor, and a
    /// new member needs its own case there or it falls back to white.
    /// </summary>
    public enum PlatformColor
    {
        // charaTag
        levelTag0,
        levelTag1,
        levelTag2,
        levelTag3,
        levelTag4,
        levelTag5,

        /// <summary>
        /// Each six-member group maps to slots 0–5 of one array, so a group and its array must keep
        /// the same length.
        /// </summary>
        levelTagDe0,
        levelTagDe1,
        levelTagDe2,
        levelTagDe3,
        levelTagDe4,
        levelTagDe5,

        level0,
        level1,
        level2,
        level3,
        level4,
        level5,

        levelBox0,
        levelBox1,
        levelBox2,
        levelBox3,
        levelBox4,
        levelBox5,

        levelBG0,
        levelBG1,
        levelBG2,
        levelBG3,
        levelBG4,
        levelBG5,

        /// <summary>
        /// From here on, each member maps to one standalone Color field, except the three shop
        /// groups and the four popupBG members, which index arrays.
        /// </summary>
        point,
        heavy,
        normal,
        light,
        bgColor,
        dimColor,
        white,
        shadow,
        BGShadow,
        whiteShadow,
        black,

        red,
        green,
        blue,

        shopItem00,
        shopItem01,
        shopItem02,
        shopItem03,
        shopItem04,
        shopItem05,

        shopItemComming00,
        shopItemComming01,
        shopItemComming02,
        shopItemComming03,
        shopItemComming04,
        shopItemComming05,

        shopItemUsing00,
        shopItemUsing01,
        shopItemUsing02,
        shopItemUsing03,
        shopItemUsing04,
        shopItemUsing05,

        yellow,
        inputBox,

        iconColor01,
        iconColor02,
        iconColor03,
        iconClose,

        btnTextColor,

        popupBtn01,
        popupBtn02,

        menuBG,
        optionBG,

        imgText,
        btnFaceBook,
        btnGoogle,

        /// <summary>
        /// These members are numbered from 1 but read arrPopupBG slots 0 to 3.
        /// </summary>
        popupBG01,
        popupBG02,
        popupBG03,
        popupBG04,
        easyLogin,
    }

    /// <summary>
    /// Six entries, read at indices 0–5 by levelTag0–levelTag5; with fewer entries, those cases
    /// throw IndexOutOfRangeException. An alpha of 255 becomes 1.0, which is fully opaque.
    /// </summary>
    public static Color[] arrLevelTag = new Color[]
    {
        FloatColorValue(157, 129, 235, 255),
        FloatColorValue(160, 200, 45, 255),
        FloatColorValue(84, 194, 239, 255),
        FloatColorValue(255, 192, 0, 255),
        FloatColorValue(235, 78, 36, 255),
        FloatColorValue(244, 81, 150, 255)
    };
    
    /// <summary>
    /// Every entry is the same white with alpha 102, which FloatColorValue turns into 0.4. All six
    /// levelTagDe members therefore return an identical 40% opaque white.
    /// </summary>
    public static Color[] arrLevelTagDe = new Color[]
    {
        FloatColorValue(255, 255, 255, 102),
        FloatColorValue(255, 255, 255, 102),
        FloatColorValue(255, 255, 255, 102),
        FloatColorValue(255, 255, 255, 102),
        FloatColorValue(255, 255, 255, 102),
        FloatColorValue(255, 255, 255, 102)
    };

    /// <summary>
    /// Holds the same six values as arrLevelTag but is a separate array object, so editing an entry
    /// here leaves the levelTag colors unchanged.
    /// </summary>
    public static Color[] arrLevel = new Color[]
    {
        FloatColorValue(157, 129, 235, 255),
        FloatColorValue(160, 200, 45, 255),
        FloatColorValue(84, 194, 239, 255),
        FloatColorValue(255, 192, 0, 255),
        FloatColorValue(235, 78, 36, 255),
        FloatColorValue(244, 81, 150, 255)
    };

    /// <summary>
    /// Another independent copy of the arrLevelTag values; level, levelBox and levelBG members can
    /// be recolored separately only because each has its own array.
    /// </summary>
    public static Color[] arrLevelBox = new Color[]
    {
        FloatColorValue(157, 129, 235, 255),
        FloatColorValue(160, 200, 45, 255),
        FloatColorValue(84, 194, 239, 255),
        FloatColorValue(255, 192, 0, 255),
        FloatColorValue(235, 78, 36, 255),
        FloatColorValue(244, 81, 150, 255)
    };
    /// <summary>
    /// Read by levelBG0–levelBG5 at indices 0–5.
    /// </summary>
    public static Color[] arrLevelBG = new Color[]
    {
        FloatColorValue(157, 129, 235, 255),
        FloatColorValue(160, 200, 45, 255),
        FloatColorValue(84, 194, 239, 255),
        FloatColorValue(255, 192, 0, 255),
        FloatColorValue(235, 78, 36, 255),
        FloatColorValue(244, 81, 150, 255)
    };

    /// <summary>
    /// Each standalone field is initialized from literals alone and none reads another, so their
    /// declaration order does not affect the values.
    /// </summary>
    public static Color pointColor = FloatColorValue(255, 92, 48, 255);
    public static Color heavyColor = FloatColorValue(66, 66, 66, 255);
    public static Color normalColor = FloatColorValue(205, 205, 205, 255);
    public static Color lightColor = FloatColorValue(240, 240, 240, 255);
    public static Color BGColor = FloatColorValue(212, 212, 212, 255);
    /// <summary>
    /// Alpha 204 becomes 0.8, so this black is 80% opaque.
    /// </summary>
    public static Color DimColor = FloatColorValue(0, 0, 0, 204);

    public static Color white = FloatColorValue(255, 255, 255, 255);
    /// <summary>
    /// Alpha 55 gives about 0.216, a mostly transparent black.
    /// </summary>
    public static Color shadow = FloatColorValue(0, 0, 0, 55);
    /// <summary>
    /// Alpha 150 gives about 0.588.
    /// </summary>
    public static Color BGShadow = FloatColorValue(254, 249, 238, 150);
    public static Color whiteShadow = FloatColorValue(255, 255, 255, 204);
    public static Color black = FloatColorValue(0, 0, 0, 255);

    public static Color red = FloatColorValue(255, 68, 17, 255);
    public static Color green = FloatColorValue(121, 221, 3, 255);
    public static Color blue = FloatColorValue(26, 121, 218, 255);

    /// <summary>
    /// The first five entries match arrLevelTag and only slot 5 differs; read by
    /// shopItem00–shopItem05.
    /// </summary>
    public static Color[] arrShop = new Color[]
    {
        FloatColorValue(157, 129, 235, 255),
        FloatColorValue(160, 200, 45, 255),
        FloatColorValue(84, 194, 239, 255),
        FloatColorValue(255, 192, 0, 255),
        FloatColorValue(235, 78, 36, 255),
        FloatColorValue(140, 120, 96, 255)
    };

    /// <summary>
    /// Same RGB as arrShop, with alpha 204 (0.8) in every slot. Changing an arrShop color does not
    /// update this array, so the two must be edited together to stay matched.
    /// </summary>
    public static Color[] arrShopComming = new Color[]
    {
        FloatColorValue(157, 129, 235, 204),
        FloatColorValue(160, 200, 45, 204),
        FloatColorValue(84, 194, 239, 204),
        FloatColorValue(255, 192, 0, 204),
        FloatColorValue(235, 78, 36, 204),
        FloatColorValue(140, 120, 96, 204)
    };

    /// <summary>
    /// All six slots hold one color at alpha 0.8, so shopItemUsing00–05 all return the same value.
    /// </summary>
    public static Color[] arrShopUsing = new Color[]
    {
        FloatColorValue(100, 90, 80, 204),
        FloatColorValue(100, 90, 80, 204),
        FloatColorValue(100, 90, 80, 204),
        FloatColorValue(100, 90, 80, 204),
        FloatColorValue(100, 90, 80, 204),
        FloatColorValue(100, 90, 80, 204)
    };

    public static Color yellow = FloatColorValue(255, 255, 0, 255);
    /// <summary>
    /// Same RGB as BGShadow, but fully opaque.
    /// </summary>
    public static Color inputBox = FloatColorValue(254, 249, 238, 255);

    public static Color iconColor01 = FloatColorValue(244, 74, 113, 255);
    public static Color iconColor02 = FloatColorValue(255, 155, 0, 255);
    public static Color iconColor03 = FloatColorValue(73, 166, 244, 255);
    public static Color iconClose = FloatColorValue(242, 184, 31, 255);
    /// <summary>
    /// btnTextColor, popupBtn01 and menuBG share one RGB value but are separate fields, so each can
    /// be changed alone.
    /// </summary>
    public static Color btnTextColor = FloatColorValue(75, 176, 222, 255);

    public static Color popupBtn01 = FloatColorValue(75, 176, 222, 255);
    public static Color popupBtn02 = FloatColorValue(236, 90, 41, 255);

    public static Color menuBG = FloatColorValue(75, 176, 222, 255);
    public static Color optionBG = FloatColorValue(255, 231, 161, 255);

    public static Color imgText = FloatColorValue(114, 65, 9, 255);
    public static Color btnFaceBook = FloatColorValue(59, 89, 153, 255);
    public static Color btnGoogle = FloatColorValue(224, 47, 47, 255);
    public static Color easyLogin = FloatColorValue(117, 117, 117, 255);

    /// <summary>
    /// Only four entries, read at indices 0–3 by popupBG01–popupBG04, unlike the six-entry arrays
    /// above.
    /// </summary>
    public static Color[] arrPopupBG = new Color[]
    {
        FloatColorValue(253, 154, 0, 255),
        FloatColorValue(255, 216, 0, 255),
        FloatColorValue(171, 40, 182, 255),
        FloatColorValue(156, 129, 234, 255)    
    };

    #region Color Func
    /// <summary>
    /// FloatColorValue는 정수를 받아 실수형 값으로 변경해준다.
    /// </summary>
    /// <param name="nR">정수형 R값을 받아온다.</param>
    /// <param name="nG">정수형 G값을 받아온다.</param>
    /// <param name="nB">정수형 B값을 받아온다.</param>
    /// <param name="nA">정수형 A값을 받아온다.</param>
    /// <returns>실수형 컬러값을 반환한다.</returns>
    public static Color FloatColorValue(int nR, int nG, int nB, int nA = 255)
    {
        // Dividing by the float literal 255.0f forces float division; with an int divisor, every
        // channel below 255 would truncate to 0. For example, 102 gives 0.4, 204 gives 0.8 and 255
        // gives 1.0. Inputs are not clamped, so 300 gives about 1.18 and negative values pass
        // through as negative components.
        float r = nR / 255.0f;
        float g = nG / 255.0f;
        float b = nB / 255.0f;
        // nA defaults to 255, so a call with three arguments gives a fully opaque color.
        float a = nA / 255.0f;

        // Builds a new struct on each call; nothing is cached.
        return new Color(r, g, b, a);
    }
    /// <summary>
    /// ChangeColor 함수는 스프라이트 컬러 변경을 위한 값을 돌려줄때 쓰는 함수.
    /// 컬러변경 기획안을 따라서 컬러를 변경시키려면 반드시 이 함수를 써야한다.
    /// </summary>
    /// <param name="pc">PC값을 받아 해당 값에 맞는값을 리턴해준다.</param>
    /// <returns>리턴값으로 컬러를 리턴한다.</returns>
    public static Color ChangeColor(PlatformColor pc)
    {

        // The value returned for any PlatformColor outside the cases below. Only an integer cast
        // to the enum can produce one, because every declared member has a case.
        Color result = Color.white;

        // Each case copies a Color struct out of a field or array, so a caller that tints the
        // returned value does not alter the palette.
        switch (pc)
        {
            // Array cases index by position within the group: levelTag3 reads arrLevelTag[3],
            // whose (255, 192, 0) was stored as (1.0, about 0.753, 0).
            case PlatformColor.levelTag0:
            result = arrLevelTag[0];
            break;

            case PlatformColor.levelTag1:
            result = arrLevelTag[1];
            break;

            case PlatformColor.levelTag2:
            result = arrLevelTag[2];
            break;

            case PlatformColor.levelTag3:
            result = arrLevelTag[3];
            break;

            case PlatformColor.levelTag4:
            result = arrLevelTag[4];
            break;

            case PlatformColor.levelTag5:
            result = arrLevelTag[5];
            break;

            // All levelTagDe cases resolve to the same 0.4-alpha white, because every
            // arrLevelTagDe slot is equal.
            case PlatformColor.levelTagDe0:
            result = arrLevelTagDe[0];
            break;

            case PlatformColor.levelTagDe1:
            result = arrLevelTagDe[1];
            break;

            case PlatformColor.levelTagDe2:
            result = arrLevelTagDe[2];
            break;

            case PlatformColor.levelTagDe3:
            result = arrLevelTagDe[3];
            break;

            case PlatformColor.levelTagDe4:
            result = arrLevelTagDe[4];
            break;

            case PlatformColor.levelTagDe5:
            result = arrLevelTagDe[5];
            break;

            case PlatformColor.level0:
            result = arrLevel[0];
            break;

            case PlatformColor.level1:
            result = arrLevel[1];
            break;

            case PlatformColor.level2:
            result = arrLevel[2];
            break;

            case PlatformColor.level3:
            result = arrLevel[3];
            break;

            case PlatformColor.level4:
            result = arrLevel[4];
            break;

            case PlatformColor.level5:
            result = arrLevel[5];
            break;

            case PlatformColor.levelBox0:
            result = arrLevelBox[0];
            break;

            case PlatformColor.levelBox1:
            result = arrLevelBox[1];
            break;

            case PlatformColor.levelBox2:
            result = arrLevelBox[2];
            break;

            case PlatformColor.levelBox3:
            result = arrLevelBox[3];
            break;

            case PlatformColor.levelBox4:
            result = arrLevelBox[4];
            break;

            case PlatformColor.levelBox5:
            result = arrLevelBox[5];
            break;

            case PlatformColor.levelBG0:
            result = arrLevelBG[0];
            break;

            case PlatformColor.levelBG1:
            result = arrLevelBG[1];
            break;

            case PlatformColor.levelBG2:
            result = arrLevelBG[2];
            break;

            case PlatformColor.levelBG3:
            result = arrLevelBG[3];
            break;

            case PlatformColor.levelBG4:
            result = arrLevelBG[4];
            break;

            case PlatformColor.levelBG5:
            result = arrLevelBG[5];
            break;

            // From here on, most cases return a standalone static field, so reassigning pointColor
            // at runtime changes what this case returns for all later calls.
            case PlatformColor.point:
            result = pointColor;
            break;

            case PlatformColor.heavy:
            result = heavyColor;
            break;

            case PlatformColor.normal:
            result = normalColor;
            break;

            case PlatformColor.light:
            result = lightColor;
            break;

            case PlatformColor.bgColor:
            result = BGColor;
            break;

            case PlatformColor.dimColor:
            result = DimColor;
            break;

            case PlatformColor.white:
            result = white;
            break;

            case PlatformColor.shadow:
            result = shadow;
            break;

            case PlatformColor.BGShadow:
            result = BGShadow;
            break;

            case PlatformColor.whiteShadow:
            result = whiteShadow;
            break;

            case PlatformColor.black:
            result = black;
            break;

            case PlatformColor.red:
            result = red;
            break;

            case PlatformColor.green:
            result = green;
            break;

            case PlatformColor.blue:
            result = blue;
            break;

            // The shop groups index arrShop, arrShopComming and arrShopUsing at 0–5, in the same
            // pattern as the level groups.
            case PlatformColor.shopItem00:
            result = arrShop[0];
            break;

            case PlatformColor.shopItem01:
            result = arrShop[1];
            break;

            case PlatformColor.shopItem02:
            result = arrShop[2];
            break;

            case PlatformColor.shopItem03:
            result = arrShop[3];
            break;

            case PlatformColor.shopItem04:
            result = arrShop[4];
            break;

            case PlatformColor.shopItem05:
            result = arrShop[5];
            break;

            case PlatformColor.shopItemComming00:
            result = arrShopComming[0];
            break;

            case PlatformColor.shopItemComming01:
            result = arrShopComming[1];
            break;

            case PlatformColor.shopItemComming02:
            result = arrShopComming[2];
            break;

            case PlatformColor.shopItemComming03:
            result = arrShopComming[3];
            break;

            case PlatformColor.shopItemComming04:
            result = arrShopComming[4];
            break;

            case PlatformColor.shopItemComming05:
            result = arrShopComming[5];
            break;

            case PlatformColor.shopItemUsing00:
            result = arrShopUsing[0];
            break;

            case PlatformColor.shopItemUsing01:
            result = arrShopUsing[1];
            break;

            case PlatformColor.shopItemUsing02:
            result = arrShopUsing[2];
            break;

            case PlatformColor.shopItemUsing03:
            result = arrShopUsing[3];
            break;

            case PlatformColor.shopItemUsing04:
            result = arrShopUsing[4];
            break;

            case PlatformColor.shopItemUsing05:
            result = arrShopUsing[5];
            break;

            case PlatformColor.yellow:
            result = yellow;
            break;

            case PlatformColor.inputBox:
            result = inputBox;
            break;

            case PlatformColor.iconColor01:
            result = iconColor01;
            break;

            case PlatformColor.iconColor02:
            result = iconColor02;
            break;

            case PlatformColor.iconColor03:
            result = iconColor03;
            break;

            case PlatformColor.iconClose:
            result = iconClose;
            break;

            case PlatformColor.btnTextColor:
            result = btnTextColor;
            break;

            case PlatformColor.popupBtn01:
            result = popupBtn01;
            break;

            case PlatformColor.popupBtn02:
            result = popupBtn02;
            break;

            case PlatformColor.menuBG:
            result = menuBG;
            break;

            case PlatformColor.optionBG:
            result = optionBG;
            break;

            case PlatformColor.imgText:
            result = imgText;
            break;

            case PlatformColor.btnFaceBook:
            result = btnFaceBook;
            break;

            case PlatformColor.btnGoogle:
            result = btnGoogle;
            break;

            // popupBG01–popupBG04 read slots 0–3, one less than the number in the member name.
            case PlatformColor.popupBG01:
            result = arrPopupBG[0];
            break;

            case PlatformColor.popupBG02:
            result = arrPopupBG[1];
            break;

            case PlatformColor.popupBG03:
            result = arrPopupBG[2];
            break;

            case PlatformColor.popupBG04:
            result = arrPopupBG[3];
            break;

            // easyLogin is declared last in the enum, but its field sits among the standalone
            // colors above.
            case PlatformColor.easyLogin:
            result = easyLogin;
            break;
        }
        // result is either the matched color or the Color.white default.
        return result;
    }
    #endregion
}
