/*
 * Lists the tags that containers carry; pick handlers compare Container.tagName against them to
 * decide how to react.
 */
using UnityEngine;

namespace Zalmera
{
	public enum TagName
	{
	    CharHandL,
        CharHandR,
        CharMouth,
        CharHat,
        CharGlasses,
        CharNeck,
        CharOutfit,
        StandingArea,
        SittingArea,
        SleepingArea,
        Characters,
        BoomBox,
        GrafitiWall,
        PocketCD,
        WallTable,
        CharInstrument,
		Mannequin,
		BrushesGlass,  
        Gramophone,
        Trolley,
        Drawer,
        CharBack,
        CharHoops,
        CharMask,
        StickContainer,
        CDTable,
        CharCerc,
        CharAripi,
        Cacat,
        MakeUpObject,
        LittleDrawer,
        Trambulin,
        PilonBall,
        AuditoriomBoomBox,
        /// <summary>
        /// Unity saves enum fields as their integer value, so inserting or reordering members
        /// shifts tags already stored in scenes.
        /// </summary>
        Null
	}
}
