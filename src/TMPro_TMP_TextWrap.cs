/*
 * Exposes TextMeshPro text components (TMP_Text) to Lua scripts through the ToLua bridge. Register
 * builds a Lua class for TMP_Text that inherits from MaskableGraphic, and binds each listed
 * method, metamethod and property accessor to one of the static callbacks below. Each callback
 * reads its arguments from the Lua stack, with slot 1 holding the component, calls the matching
 * TMP_Text member, pushes any result and returns how many values it pushed. Overloaded methods
 * choose a C# overload from the stack size and, where sizes clash, from the Lua types of later
 * slots. Each callback catches C# exceptions and reports them as Lua errors through
 * toluaL_exception. Register must run against the LuaState before scripts use these members; the
 * callbacks keep no state between calls.
 */
using System;
using LuaInterface;

/// <summary>
/// Has no fields, so everything a call needs comes from the Lua stack and the component passed in
/// slot 1.
/// </summary>
public class TMPro_TMP_TextWrap
{
	/// <summary>
	/// Called once per LuaState to publish the binding. Every RegFunction and RegVar call must sit
	/// between BeginClass and EndClass, because they attach to the class table that BeginClass
	/// opens.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passing MaskableGraphic as the base type links the Lua class to the base binding, so
		// members not registered here can resolve through the base class. The null third argument
		// leaves the class without an extra metatable.
		L.BeginClass(typeof(TMPro.TMP_Text), typeof(UnityEngine.UI.MaskableGraphic), null);
		// Each RegFunction maps a Lua-visible name to a static callback in this class, so a Lua
		// call such as t:ForceMeshUpdate() lands in ForceMeshUpdate with t in slot 1.
		L.RegFunction("ForceMeshUpdate", new LuaCSFunction(ForceMeshUpdate));
		L.RegFunction("UpdateGeometry", new LuaCSFunction(UpdateGeometry));
		L.RegFunction("UpdateVertexData", new LuaCSFunction(UpdateVertexData));
		L.RegFunction("SetVertices", new LuaCSFunction(SetVertices));
		L.RegFunction("UpdateMeshPadding", new LuaCSFunction(UpdateMeshPadding));
		L.RegFunction("CrossFadeColor", new LuaCSFunction(CrossFadeColor));
		L.RegFunction("CrossFadeAlpha", new LuaCSFunction(CrossFadeAlpha));
		L.RegFunction("SetText", new LuaCSFunction(SetText));
		L.RegFunction("SetCharArray", new LuaCSFunction(SetCharArray));
		L.RegFunction("GetPreferredValues", new LuaCSFunction(GetPreferredValues));
		L.RegFunction("GetRenderedValues", new LuaCSFunction(GetRenderedValues));
		L.RegFunction("GetTextInfo", new LuaCSFunction(GetTextInfo));
		L.RegFunction("ComputeMarginSize", new LuaCSFunction(ComputeMarginSize));
		L.RegFunction("ClearMesh", new LuaCSFunction(ClearMesh));
		L.RegFunction("GetParsedText", new LuaCSFunction(GetParsedText));
		// __eq is the Lua equality metamethod, so t1 == t2 in Lua runs op_Equality instead of
		// Lua's own identity test on the userdata.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		// __tostring reuses ToLua's shared op_ToString, so tostring(t) in Lua takes its text from
		// the C# object rather than from a callback defined here.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter under one Lua field name, so t.text reads
		// through get_text and t.text = s writes through set_text.
		L.RegVar("text", new LuaCSFunction(get_text), new LuaCSFunction(set_text));
		L.RegVar("isRightToLeftText", new LuaCSFunction(get_isRightToLeftText), new LuaCSFunction(set_isRightToLeftText));
		L.RegVar("font", new LuaCSFunction(get_font), new LuaCSFunction(set_font));
		L.RegVar("fontSharedMaterial", new LuaCSFunction(get_fontSharedMaterial), new LuaCSFunction(set_fontSharedMaterial));
		L.RegVar("fontSharedMaterials", new LuaCSFunction(get_fontSharedMaterials), new LuaCSFunction(set_fontSharedMaterials));
		L.RegVar("fontMaterial", new LuaCSFunction(get_fontMaterial), new LuaCSFunction(set_fontMaterial));
		L.RegVar("fontMaterials", new LuaCSFunction(get_fontMaterials), new LuaCSFunction(set_fontMaterials));
		L.RegVar("color", new LuaCSFunction(get_color), new LuaCSFunction(set_color));
		L.RegVar("alpha", new LuaCSFunction(get_alpha), new LuaCSFunction(set_alpha));
		L.RegVar("enableVertexGradient", new LuaCSFunction(get_enableVertexGradient), new LuaCSFunction(set_enableVertexGradient));
		L.RegVar("colorGradient", new LuaCSFunction(get_colorGradient), new LuaCSFunction(set_colorGradient));
		L.RegVar("colorGradientPreset", new LuaCSFunction(get_colorGradientPreset), new LuaCSFunction(set_colorGradientPreset));
		L.RegVar("spriteAsset", new LuaCSFunction(get_spriteAsset), new LuaCSFunction(set_spriteAsset));
		L.RegVar("tintAllSprites", new LuaCSFunction(get_tintAllSprites), new LuaCSFunction(set_tintAllSprites));
		L.RegVar("overrideColorTags", new LuaCSFunction(get_overrideColorTags), new LuaCSFunction(set_overrideColorTags));
		L.RegVar("faceColor", new LuaCSFunction(get_faceColor), new LuaCSFunction(set_faceColor));
		L.RegVar("outlineColor", new LuaCSFunction(get_outlineColor), new LuaCSFunction(set_outlineColor));
		L.RegVar("outlineWidth", new LuaCSFunction(get_outlineWidth), new LuaCSFunction(set_outlineWidth));
		L.RegVar("fontSize", new LuaCSFunction(get_fontSize), new LuaCSFunction(set_fontSize));
		// A null setter makes the field read-only from Lua. The same holds for pixelsPerUnit,
		// isUsingBold, isTextOverflowing, firstOverflowCharacterIndex, isTextTruncated, textInfo,
		// transform, rectTransform, mesh, bounds, textBounds and the layout sizes below.
		L.RegVar("fontScale", new LuaCSFunction(get_fontScale), null);
		L.RegVar("fontWeight", new LuaCSFunction(get_fontWeight), new LuaCSFunction(set_fontWeight));
		L.RegVar("pixelsPerUnit", new LuaCSFunction(get_pixelsPerUnit), null);
		L.RegVar("enableAutoSizing", new LuaCSFunction(get_enableAutoSizing), new LuaCSFunction(set_enableAutoSizing));
		L.RegVar("fontSizeMin", new LuaCSFunction(get_fontSizeMin), new LuaCSFunction(set_fontSizeMin));
		L.RegVar("fontSizeMax", new LuaCSFunction(get_fontSizeMax), new LuaCSFunction(set_fontSizeMax));
		L.RegVar("fontStyle", new LuaCSFunction(get_fontStyle), new LuaCSFunction(set_fontStyle));
		L.RegVar("isUsingBold", new LuaCSFunction(get_isUsingBold), null);
		L.RegVar("alignment", new LuaCSFunction(get_alignment), new LuaCSFunction(set_alignment));
		L.RegVar("characterSpacing", new LuaCSFunction(get_characterSpacing), new LuaCSFunction(set_characterSpacing));
		L.RegVar("wordSpacing", new LuaCSFunction(get_wordSpacing), new LuaCSFunction(set_wordSpacing));
		L.RegVar("lineSpacing", new LuaCSFunction(get_lineSpacing), new LuaCSFunction(set_lineSpacing));
		L.RegVar("lineSpacingAdjustment", new LuaCSFunction(get_lineSpacingAdjustment), new LuaCSFunction(set_lineSpacingAdjustment));
		L.RegVar("paragraphSpacing", new LuaCSFunction(get_paragraphSpacing), new LuaCSFunction(set_paragraphSpacing));
		L.RegVar("characterWidthAdjustment", new LuaCSFunction(get_characterWidthAdjustment), new LuaCSFunction(set_characterWidthAdjustment));
		L.RegVar("enableWordWrapping", new LuaCSFunction(get_enableWordWrapping), new LuaCSFunction(set_enableWordWrapping));
		L.RegVar("wordWrappingRatios", new LuaCSFunction(get_wordWrappingRatios), new LuaCSFunction(set_wordWrappingRatios));
		L.RegVar("overflowMode", new LuaCSFunction(get_overflowMode), new LuaCSFunction(set_overflowMode));
		L.RegVar("isTextOverflowing", new LuaCSFunction(get_isTextOverflowing), null);
		L.RegVar("firstOverflowCharacterIndex", new LuaCSFunction(get_firstOverflowCharacterIndex), null);
		L.RegVar("linkedTextComponent", new LuaCSFunction(get_linkedTextComponent), new LuaCSFunction(set_linkedTextComponent));
		L.RegVar("isLinkedTextComponent", new LuaCSFunction(get_isLinkedTextComponent), new LuaCSFunction(set_isLinkedTextComponent));
		L.RegVar("isTextTruncated", new LuaCSFunction(get_isTextTruncated), null);
		L.RegVar("enableKerning", new LuaCSFunction(get_enableKerning), new LuaCSFunction(set_enableKerning));
		L.RegVar("extraPadding", new LuaCSFunction(get_extraPadding), new LuaCSFunction(set_extraPadding));
		L.RegVar("richText", new LuaCSFunction(get_richText), new LuaCSFunction(set_richText));
		L.RegVar("parseCtrlCharacters", new LuaCSFunction(get_parseCtrlCharacters), new LuaCSFunction(set_parseCtrlCharacters));
		L.RegVar("isOverlay", new LuaCSFunction(get_isOverlay), new LuaCSFunction(set_isOverlay));
		L.RegVar("isOrthographic", new LuaCSFunction(get_isOrthographic), new LuaCSFunction(set_isOrthographic));
		L.RegVar("enableCulling", new LuaCSFunction(get_enableCulling), new LuaCSFunction(set_enableCulling));
		L.RegVar("ignoreRectMaskCulling", new LuaCSFunction(get_ignoreRectMaskCulling), new LuaCSFunction(set_ignoreRectMaskCulling));
		L.RegVar("ignoreVisibility", new LuaCSFunction(get_ignoreVisibility), new LuaCSFunction(set_ignoreVisibility));
		L.RegVar("horizontalMapping", new LuaCSFunction(get_horizontalMapping), new LuaCSFunction(set_horizontalMapping));
		L.RegVar("verticalMapping", new LuaCSFunction(get_verticalMapping), new LuaCSFunction(set_verticalMapping));
		L.RegVar("mappingUvLineOffset", new LuaCSFunction(get_mappingUvLineOffset), new LuaCSFunction(set_mappingUvLineOffset));
		L.RegVar("renderMode", new LuaCSFunction(get_renderMode), new LuaCSFunction(set_renderMode));
		L.RegVar("geometrySortingOrder", new LuaCSFunction(get_geometrySortingOrder), new LuaCSFunction(set_geometrySortingOrder));
		L.RegVar("vertexBufferAutoSizeReduction", new LuaCSFunction(get_vertexBufferAutoSizeReduction), new LuaCSFunction(set_vertexBufferAutoSizeReduction));
		L.RegVar("firstVisibleCharacter", new LuaCSFunction(get_firstVisibleCharacter), new LuaCSFunction(set_firstVisibleCharacter));
		L.RegVar("maxVisibleCharacters", new LuaCSFunction(get_maxVisibleCharacters), new LuaCSFunction(set_maxVisibleCharacters));
		L.RegVar("maxVisibleWords", new LuaCSFunction(get_maxVisibleWords), new LuaCSFunction(set_maxVisibleWords));
		L.RegVar("maxVisibleLines", new LuaCSFunction(get_maxVisibleLines), new LuaCSFunction(set_maxVisibleLines));
		L.RegVar("useMaxVisibleDescender", new LuaCSFunction(get_useMaxVisibleDescender), new LuaCSFunction(set_useMaxVisibleDescender));
		L.RegVar("pageToDisplay", new LuaCSFunction(get_pageToDisplay), new LuaCSFunction(set_pageToDisplay));
		L.RegVar("margin", new LuaCSFunction(get_margin), new LuaCSFunction(set_margin));
		L.RegVar("textInfo", new LuaCSFunction(get_textInfo), null);
		L.RegVar("havePropertiesChanged", new LuaCSFunction(get_havePropertiesChanged), new LuaCSFunction(set_havePropertiesChanged));
		L.RegVar("isUsingLegacyAnimationComponent", new LuaCSFunction(get_isUsingLegacyAnimationComponent), new LuaCSFunction(set_isUsingLegacyAnimationComponent));
		L.RegVar("transform", new LuaCSFunction(get_transform), null);
		L.RegVar("rectTransform", new LuaCSFunction(get_rectTransform), null);
		L.RegVar("autoSizeTextContainer", new LuaCSFunction(get_autoSizeTextContainer), new LuaCSFunction(set_autoSizeTextContainer));
		L.RegVar("mesh", new LuaCSFunction(get_mesh), null);
		L.RegVar("isVolumetricText", new LuaCSFunction(get_isVolumetricText), new LuaCSFunction(set_isVolumetricText));
		L.RegVar("bounds", new LuaCSFunction(get_bounds), null);
		L.RegVar("textBounds", new LuaCSFunction(get_textBounds), null);
		L.RegVar("flexibleHeight", new LuaCSFunction(get_flexibleHeight), null);
		L.RegVar("flexibleWidth", new LuaCSFunction(get_flexibleWidth), null);
		L.RegVar("minWidth", new LuaCSFunction(get_minWidth), null);
		L.RegVar("minHeight", new LuaCSFunction(get_minHeight), null);
		L.RegVar("maxWidth", new LuaCSFunction(get_maxWidth), null);
		L.RegVar("maxHeight", new LuaCSFunction(get_maxHeight), null);
		L.RegVar("preferredWidth", new LuaCSFunction(get_preferredWidth), null);
		L.RegVar("preferredHeight", new LuaCSFunction(get_preferredHeight), null);
		L.RegVar("renderedWidth", new LuaCSFunction(get_renderedWidth), null);
		L.RegVar("renderedHeight", new LuaCSFunction(get_renderedHeight), null);
		L.RegVar("layoutPriority", new LuaCSFunction(get_layoutPriority), null);
		// Closes the class table that BeginClass opened; anything registered after this line would
		// not attach to TMP_Text.
		L.EndClass();
	}

	/// <summary>
	/// Two stack layouts are accepted. One value (only the component, as from t:ForceMeshUpdate())
	/// calls the parameterless overload, and two values pass slot 2 as a boolean. Any other count,
	/// such as three values, raises the "invalid arguments" Lua error instead of choosing an
	/// overload.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ForceMeshUpdate(IntPtr L)
	{
		// All the stack reads and the TMP_Text call sit inside try, so a bad argument or a failure
		// in the component reaches the catch and is turned into a Lua error.
		try
		{
			// lua_gettop returns the number of values on the stack. With colon syntax that count
			// includes the component itself, so t:ForceMeshUpdate(true) gives 2.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				// CheckObject<T> checks that slot 1 holds a TMP_Text before the cast, which is why
				// the method callbacks, unlike the property getters, report a wrong receiver type
				// up front.
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				obj.ForceMeshUpdate();
				return 0;
			}
			else if (count == 2)
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				// luaL_checkboolean requires a real Lua boolean, so t:ForceMeshUpdate(1) raises a
				// type error instead of treating 1 as true.
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				obj.ForceMeshUpdate(arg0);
				return 0;
			}
			else
			{
				// luaL_throw raises a Lua error carrying this message; its int result only
				// satisfies the callback's return type.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: TMPro.TMP_Text.ForceMeshUpdate");
			}
		}
		catch(Exception e)
		{
			// Turns the caught C# exception into a Lua error, so the script sees a Lua error
			// message instead of an exception escaping into native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Needs exactly three stack values: the component, a Mesh and an index. The index arrives as a
	/// Lua number and the int cast truncates toward zero, so 1.9 becomes 1 and -0.5 becomes 0; no
	/// range check happens here.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateGeometry(IntPtr L)
	{
		try
		{
			// CheckArgsCount treats both too few and too many values as an error, so
			// t:UpdateGeometry(m) with only two values fails before any read.
			ToLua.CheckArgsCount(L, 3);
			TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
			// The Type-based CheckObject checks that slot 2 is a Mesh before the explicit cast.
			UnityEngine.Mesh arg0 = (UnityEngine.Mesh)ToLua.CheckObject(L, 2, typeof(UnityEngine.Mesh));
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.UpdateGeometry(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One value calls the parameterless overload. Two values treat slot 2 as a
	/// TMP_VertexDataUpdateFlags enum value, so flags must come from the bound enum rather than
	/// from a plain string.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateVertexData(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				obj.UpdateVertexData();
				return 0;
			}
			else if (count == 2)
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				// CheckObject with the enum's Type checks slot 2 against that type; the cast then
				// unboxes the object into the enum value.
				TMPro.TMP_VertexDataUpdateFlags arg0 = (TMPro.TMP_VertexDataUpdateFlags)ToLua.CheckObject(L, 2, typeof(TMPro.TMP_VertexDataUpdateFlags));
				obj.UpdateVertexData(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: TMPro.TMP_Text.UpdateVertexData");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Needs exactly the component and one array. Slot 2 goes through CheckStructArray, which turns
	/// the Lua-side array into the Vector3[] that SetVertices receives.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetVertices(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
			UnityEngine.Vector3[] arg0 = ToLua.CheckStructArray<UnityEngine.Vector3>(L, 2);
			obj.SetVertices(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Accepts only the component. CheckArgsCount(L, 1) makes an extra argument an error rather
	/// than ignoring it silently.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateMeshPadding(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
			obj.UpdateMeshPadding();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Five values map to the four-argument overload (a color, a duration number and two booleans),
	/// and six values to the five-argument overload with one more boolean in slot 6; that slot is
	/// the only difference between the branches.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CrossFadeColor(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 5)
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				// ToColor reads slot 2 without the Check-style validation used for the number and
				// boolean slots after it.
				UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
				// The duration is narrowed from Lua's double to float, so 0.3 is stored as the
				// nearest float, about 0.30000001.
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				obj.CrossFadeColor(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 6)
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
				obj.CrossFadeColor(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: TMPro.TMP_Text.CrossFadeColor");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Needs exactly four values: the component, two numbers and a boolean, for example
	/// t:CrossFadeAlpha(0, 0.25, false). Each number is narrowed to float and the boolean must be a
	/// real Lua boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CrossFadeAlpha(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
			obj.CrossFadeAlpha(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Overload choice follows branch order. With two values a string is tested before a
	/// StringBuilder. With three values the type of slot 3 decides, and bool is tested before
	/// float. Four and five values carry one to three numbers after the format string. For example,
	/// t:SetText("{0}", 7.5) has three values with a number in slot 3, so it calls SetText(string,
	/// float) with 7.5f.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetText(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// A Lua string in slot 2 matches this first test, so the StringBuilder branch is only
			// reached by a StringBuilder object pushed from C#.
			if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				obj.SetText(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<System.Text.StringBuilder>(L, 2))
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				// ToObject returns the object held in slot 2 and the cast recovers the
				// StringBuilder the branch test already identified.
				System.Text.StringBuilder arg0 = (System.Text.StringBuilder)ToLua.ToObject(L, 2);
				obj.SetText(arg0);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<bool>(L, 3))
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				// lua_toboolean needs no check of its own here, because the branch condition
				// already proved slot 3 is a boolean.
				bool arg1 = LuaDLL.lua_toboolean(L, 3);
				obj.SetText(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<float>(L, 3))
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				// lua_tonumber is used unchecked, because CheckTypes<float> already matched slot
				// 3; the double is then narrowed to float.
				float arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				obj.SetText(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.SetText(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5)
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				obj.SetText(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				// Reached for one value, for six or more, and for three values whose third slot is
				// neither a boolean nor a number, such as a string.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: TMPro.TMP_Text.SetText");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two values pass a char buffer alone. With four values, the element type of slot 2 picks
	/// either the char[] overload or the int[] overload, each followed by two ints. Four values
	/// matching neither signature, and counts of 1, 3 or 5 and more, fall through to the error.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetCharArray(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				// The two-value branch runs no type probe, so CheckCharBuffer validates slot 2
				// itself.
				char[] arg0 = ToLua.CheckCharBuffer(L, 2);
				obj.SetCharArray(arg0);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<char[], int, int>(L, 2))
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				char[] arg0 = ToLua.CheckCharBuffer(L, 2);
				// The int cast truncates, so a Lua 3.7 becomes 3 and -2.9 becomes -2.
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				obj.SetCharArray(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<int[], int, int>(L, 2))
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				// ToNumberArray turns the Lua array in slot 2 into the int[] the overload takes;
				// the two ints that follow go through the same truncating cast as in the char[]
				// branch.
				int[] arg0 = ToLua.ToNumberArray<int>(L, 2);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				obj.SetCharArray(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: TMPro.TMP_Text.SetCharArray");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The overload is chosen by count alone: 1 calls the parameterless form, 2 takes a string, 3
	/// takes two numbers and 4 takes a string plus two numbers. Because count 3 always means
	/// numbers, t:GetPreferredValues("abc", 100) fails in luaL_checknumber at slot 2. Every branch
	/// pushes one Vector2 and returns 1.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetPreferredValues(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				UnityEngine.Vector2 o = obj.GetPreferredValues();
				// ToLua.Push hands the Vector2 to Lua; the following return of 1 tells Lua that
				// exactly this one value is the result.
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2)
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				UnityEngine.Vector2 o = obj.GetPreferredValues(arg0);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3)
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				// luaL_checknumber is applied to both numbers, so a non-numeric value in slot 2 or
				// 3 raises a Lua error before GetPreferredValues runs.
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				UnityEngine.Vector2 o = obj.GetPreferredValues(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4)
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				UnityEngine.Vector2 o = obj.GetPreferredValues(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: TMPro.TMP_Text.GetPreferredValues");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One value calls the parameterless overload and two values pass slot 2 as a required boolean.
	/// Both branches return one Vector2, and any other count raises the "invalid arguments" error.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetRenderedValues(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				UnityEngine.Vector2 o = obj.GetRenderedValues();
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2)
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				UnityEngine.Vector2 o = obj.GetRenderedValues(arg0);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: TMPro.TMP_Text.GetRenderedValues");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Needs exactly the component and a string. The TMP_TextInfo result goes back through
	/// PushObject, so Lua receives a handle to that object.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTextInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			TMPro.TMP_TextInfo o = obj.GetTextInfo(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Accepts only the component and pushes nothing, so the Lua call returns no values.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ComputeMarginSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
			obj.ComputeMarginSize();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One value calls ClearMesh() and two values pass slot 2 as a boolean; luaL_checkboolean
	/// rejects nil there, so t:ClearMesh(nil) is an error rather than the one-value form.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearMesh(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				obj.ClearMesh();
				return 0;
			}
			else if (count == 2)
			{
				TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				obj.ClearMesh(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: TMPro.TMP_Text.ClearMesh");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Exactly one value is allowed. The string from GetParsedText goes onto the stack with
	/// lua_pushstring and is the call's single result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetParsedText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TMPro.TMP_Text obj = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 1);
			string o = obj.GetParsedText();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Backs the __eq metamethod. Both operands are read with ToObject and cast to
	/// UnityEngine.Object, so the comparison uses UnityEngine.Object's == operator, under which a
	/// destroyed component compares equal to null. An operand that is not a UnityEngine.Object
	/// fails the cast, and the catch reports that as a Lua error.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pattern shared by every get_ callback: slot 1 is read with ToObject, with no type check, and
	/// cast to TMP_Text. obj is declared before try so the catch can pass it to toluaL_exception
	/// along with a "nil value" message. If Lua indexes a nil value, obj stays null, the cast
	/// succeeds and the member access throws.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_text(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			string ret = ((TMPro.TMP_Text)obj).text;
			// lua_pushstring places the C# string on the stack, and the return of 1 marks it as
			// the only result.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index text on a nil value");
		}
	}

	/// <summary>
	/// Boolean properties return through lua_pushboolean, so Lua gets true or false rather than 0
	/// or 1.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isRightToLeftText(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).isRightToLeftText;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isRightToLeftText on a nil value");
		}
	}

	/// <summary>
	/// The font asset goes back through ToLua.Push, giving Lua a handle to the asset object held by
	/// the component.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_font(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_FontAsset ret = ((TMPro.TMP_Text)obj).font;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index font on a nil value");
		}
	}

	/// <summary>
	/// Returns the fontSharedMaterial property's Material through ToLua.Push; fontMaterial has its
	/// own getter further down.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fontSharedMaterial(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Material ret = ((TMPro.TMP_Text)obj).fontSharedMaterial;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontSharedMaterial on a nil value");
		}
	}

	/// <summary>
	/// The whole Material[] returned by the property is pushed as one Lua value, so Lua indexes the
	/// array rather than receiving several results.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fontSharedMaterials(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Material[] ret = ((TMPro.TMP_Text)obj).fontSharedMaterials;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontSharedMaterials on a nil value");
		}
	}

	/// <summary>
	/// Reads fontMaterial, not fontSharedMaterial; any work the TMP_Text property getter does runs
	/// inside this try, so failures surface as a Lua error.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fontMaterial(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Material ret = ((TMPro.TMP_Text)obj).fontMaterial;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontMaterial on a nil value");
		}
	}

	/// <summary>
	/// Plural counterpart of get_fontMaterial; the Material[] goes back as a single value.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fontMaterials(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Material[] ret = ((TMPro.TMP_Text)obj).fontMaterials;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontMaterials on a nil value");
		}
	}

	/// <summary>
	/// Color uses ToLua.Push's Color form, the counterpart of the ToColor read in set_color.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_color(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Color ret = ((TMPro.TMP_Text)obj).color;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index color on a nil value");
		}
	}

	/// <summary>
	/// The float alpha is widened to a Lua number by lua_pushnumber; widening float to double loses
	/// nothing on the way out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_alpha(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).alpha;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index alpha on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of enableVertexGradient; the getter performs no conversion beyond
	/// lua_pushboolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_enableVertexGradient(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).enableVertexGradient;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index enableVertexGradient on a nil value");
		}
	}

	/// <summary>
	/// VertexGradient is a struct pushed through PushValue&lt;T&gt;; set_colorGradient reads the
	/// same shape back with StackTraits&lt;VertexGradient&gt;.Check.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_colorGradient(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.VertexGradient ret = ((TMPro.TMP_Text)obj).colorGradient;
			ToLua.PushValue<TMPro.VertexGradient>(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index colorGradient on a nil value");
		}
	}

	/// <summary>
	/// The TMP_ColorGradient preset is an object reference pushed with ToLua.Push, unlike the
	/// struct path used for colorGradient just above.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_colorGradientPreset(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_ColorGradient ret = ((TMPro.TMP_Text)obj).colorGradientPreset;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index colorGradientPreset on a nil value");
		}
	}

	/// <summary>
	/// Pushes the sprite asset reference; Lua can hand the same handle back to set_spriteAsset,
	/// which checks its type.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spriteAsset(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_SpriteAsset ret = ((TMPro.TMP_Text)obj).spriteAsset;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index spriteAsset on a nil value");
		}
	}

	/// <summary>
	/// Boolean read; a non-TMP_Text value in slot 1 fails the cast and is reported through the
	/// catch.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_tintAllSprites(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).tintAllSprites;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index tintAllSprites on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of overrideColorTags, returned as one Lua boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_overrideColorTags(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).overrideColorTags;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index overrideColorTags on a nil value");
		}
	}

	/// <summary>
	/// Color32 goes out through PushValue&lt;Color32&gt;, matching the StackTraits check in
	/// set_faceColor, rather than the Color path of get_color.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_faceColor(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Color32 ret = ((TMPro.TMP_Text)obj).faceColor;
			ToLua.PushValue<UnityEngine.Color32>(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index faceColor on a nil value");
		}
	}

	/// <summary>
	/// Uses the same Color32 value path as faceColor, so values read here can be assigned straight
	/// back through set_outlineColor.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_outlineColor(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Color32 ret = ((TMPro.TMP_Text)obj).outlineColor;
			ToLua.PushValue<UnityEngine.Color32>(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index outlineColor on a nil value");
		}
	}

	/// <summary>
	/// Pushes the float outline width as a Lua number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_outlineWidth(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).outlineWidth;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index outlineWidth on a nil value");
		}
	}

	/// <summary>
	/// fontSize goes out as a number. The setter narrows it back to float, so reading after a write
	/// of 12.3 returns the float nearest to 12.3.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fontSize(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).fontSize;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontSize on a nil value");
		}
	}

	/// <summary>
	/// fontScale is read-only from Lua because Register gives it a null setter; this getter is its
	/// only accessor.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fontScale(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).fontScale;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontScale on a nil value");
		}
	}

	/// <summary>
	/// FontWeight is an enum pushed with ToLua.Push, so Lua gets the bound enum value;
	/// set_fontWeight expects that same form.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fontWeight(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.FontWeight ret = ((TMPro.TMP_Text)obj).fontWeight;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontWeight on a nil value");
		}
	}

	/// <summary>
	/// pixelsPerUnit is registered without a setter, so Lua can read it but not assign it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_pixelsPerUnit(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).pixelsPerUnit;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index pixelsPerUnit on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of enableAutoSizing; fontSizeMin and fontSizeMax below have their own getter
	/// and setter pairs.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_enableAutoSizing(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).enableAutoSizing;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index enableAutoSizing on a nil value");
		}
	}

	/// <summary>
	/// Lower font size bound as a Lua number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fontSizeMin(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).fontSizeMin;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontSizeMin on a nil value");
		}
	}

	/// <summary>
	/// Upper font size bound as a Lua number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fontSizeMax(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).fontSizeMax;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontSizeMax on a nil value");
		}
	}

	/// <summary>
	/// FontStyles is an enum pushed with ToLua.Push; set_fontStyle checks slot 2 against the same
	/// enum type.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fontStyle(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.FontStyles ret = ((TMPro.TMP_Text)obj).fontStyle;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontStyle on a nil value");
		}
	}

	/// <summary>
	/// isUsingBold has no setter in Register, so it is read-only from Lua.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isUsingBold(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).isUsingBold;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isUsingBold on a nil value");
		}
	}

	/// <summary>
	/// Pushes the TextAlignmentOptions enum value; assignment goes through set_alignment's
	/// type-checked read.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_alignment(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TextAlignmentOptions ret = ((TMPro.TMP_Text)obj).alignment;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index alignment on a nil value");
		}
	}

	/// <summary>
	/// Float spacing value widened to a Lua number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_characterSpacing(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).characterSpacing;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index characterSpacing on a nil value");
		}
	}

	/// <summary>
	/// Float value of wordSpacing, returned as a single number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_wordSpacing(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).wordSpacing;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index wordSpacing on a nil value");
		}
	}

	/// <summary>
	/// lineSpacing is read as a float and pushed as a number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_lineSpacing(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).lineSpacing;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index lineSpacing on a nil value");
		}
	}

	/// <summary>
	/// Pushes the lineSpacingAdjustment float unchanged apart from widening.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_lineSpacingAdjustment(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).lineSpacingAdjustment;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index lineSpacingAdjustment on a nil value");
		}
	}

	/// <summary>
	/// paragraphSpacing as a Lua number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_paragraphSpacing(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).paragraphSpacing;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index paragraphSpacing on a nil value");
		}
	}

	/// <summary>
	/// characterWidthAdjustment as a Lua number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_characterWidthAdjustment(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).characterWidthAdjustment;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index characterWidthAdjustment on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of enableWordWrapping, returned as one Lua boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_enableWordWrapping(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).enableWordWrapping;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index enableWordWrapping on a nil value");
		}
	}

	/// <summary>
	/// wordWrappingRatios is a single float here, not an array, so Lua receives one number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_wordWrappingRatios(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).wordWrappingRatios;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index wordWrappingRatios on a nil value");
		}
	}

	/// <summary>
	/// Pushes the TextOverflowModes enum; set_overflowMode checks slot 2 against the same enum
	/// type.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_overflowMode(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TextOverflowModes ret = ((TMPro.TMP_Text)obj).overflowMode;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index overflowMode on a nil value");
		}
	}

	/// <summary>
	/// isTextOverflowing is read-only from Lua; this getter returns the property's current value as
	/// a boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isTextOverflowing(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).isTextOverflowing;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isTextOverflowing on a nil value");
		}
	}

	/// <summary>
	/// An int result goes out through lua_pushinteger, so Lua receives an integer rather than a
	/// float; the property has no setter.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_firstOverflowCharacterIndex(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((TMPro.TMP_Text)obj).firstOverflowCharacterIndex;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index firstOverflowCharacterIndex on a nil value");
		}
	}

	/// <summary>
	/// linkedTextComponent is itself a TMP_Text, so the value pushed here is another component
	/// handle that can use the members bound in this class.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_linkedTextComponent(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text ret = ((TMPro.TMP_Text)obj).linkedTextComponent;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index linkedTextComponent on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of isLinkedTextComponent; a matching setter is registered.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isLinkedTextComponent(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).isLinkedTextComponent;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isLinkedTextComponent on a nil value");
		}
	}

	/// <summary>
	/// isTextTruncated is read-only from Lua and returned as a boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isTextTruncated(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).isTextTruncated;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isTextTruncated on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of enableKerning.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_enableKerning(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).enableKerning;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index enableKerning on a nil value");
		}
	}

	/// <summary>
	/// extraPadding is a boolean here, not a number, so Lua receives true or false.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_extraPadding(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).extraPadding;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index extraPadding on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of richText.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_richText(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).richText;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index richText on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of parseCtrlCharacters.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_parseCtrlCharacters(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).parseCtrlCharacters;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index parseCtrlCharacters on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of isOverlay.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isOverlay(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).isOverlay;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isOverlay on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of isOrthographic.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isOrthographic(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).isOrthographic;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isOrthographic on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of enableCulling.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_enableCulling(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).enableCulling;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index enableCulling on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of ignoreRectMaskCulling.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ignoreRectMaskCulling(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).ignoreRectMaskCulling;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ignoreRectMaskCulling on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of ignoreVisibility.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ignoreVisibility(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).ignoreVisibility;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ignoreVisibility on a nil value");
		}
	}

	/// <summary>
	/// Pushes a TextureMappingOptions enum value; verticalMapping below uses the same enum type.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_horizontalMapping(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TextureMappingOptions ret = ((TMPro.TMP_Text)obj).horizontalMapping;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index horizontalMapping on a nil value");
		}
	}

	/// <summary>
	/// Same enum type as horizontalMapping, read from the vertical property.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_verticalMapping(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TextureMappingOptions ret = ((TMPro.TMP_Text)obj).verticalMapping;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index verticalMapping on a nil value");
		}
	}

	/// <summary>
	/// Float offset pushed as a Lua number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mappingUvLineOffset(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).mappingUvLineOffset;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index mappingUvLineOffset on a nil value");
		}
	}

	/// <summary>
	/// TextRenderFlags is an enum pushed with ToLua.Push.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_renderMode(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TextRenderFlags ret = ((TMPro.TMP_Text)obj).renderMode;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index renderMode on a nil value");
		}
	}

	/// <summary>
	/// VertexSortingOrder enum value pushed with ToLua.Push.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_geometrySortingOrder(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.VertexSortingOrder ret = ((TMPro.TMP_Text)obj).geometrySortingOrder;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index geometrySortingOrder on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of vertexBufferAutoSizeReduction.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_vertexBufferAutoSizeReduction(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).vertexBufferAutoSizeReduction;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index vertexBufferAutoSizeReduction on a nil value");
		}
	}

	/// <summary>
	/// Character index returned as an integer via lua_pushinteger.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_firstVisibleCharacter(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((TMPro.TMP_Text)obj).firstVisibleCharacter;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index firstVisibleCharacter on a nil value");
		}
	}

	/// <summary>
	/// Integer limit returned via lua_pushinteger; the setter truncates fractional Lua numbers, so
	/// this reads back as a whole number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_maxVisibleCharacters(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((TMPro.TMP_Text)obj).maxVisibleCharacters;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxVisibleCharacters on a nil value");
		}
	}

	/// <summary>
	/// Integer word limit returned via lua_pushinteger.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_maxVisibleWords(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((TMPro.TMP_Text)obj).maxVisibleWords;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxVisibleWords on a nil value");
		}
	}

	/// <summary>
	/// Integer line limit returned via lua_pushinteger.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_maxVisibleLines(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((TMPro.TMP_Text)obj).maxVisibleLines;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxVisibleLines on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of useMaxVisibleDescender.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_useMaxVisibleDescender(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).useMaxVisibleDescender;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index useMaxVisibleDescender on a nil value");
		}
	}

	/// <summary>
	/// Page number returned as an integer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_pageToDisplay(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((TMPro.TMP_Text)obj).pageToDisplay;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index pageToDisplay on a nil value");
		}
	}

	/// <summary>
	/// margin is a Vector4 pushed with ToLua.Push; set_margin reads it back with ToVector4.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_margin(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Vector4 ret = ((TMPro.TMP_Text)obj).margin;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index margin on a nil value");
		}
	}

	/// <summary>
	/// textInfo is read-only from Lua and is pushed as an object handle with PushObject, the same
	/// way GetTextInfo returns its result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_textInfo(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_TextInfo ret = ((TMPro.TMP_Text)obj).textInfo;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index textInfo on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of havePropertiesChanged; a setter is also registered, so Lua can change this
	/// flag directly.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_havePropertiesChanged(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).havePropertiesChanged;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index havePropertiesChanged on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of isUsingLegacyAnimationComponent.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isUsingLegacyAnimationComponent(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).isUsingLegacyAnimationComponent;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isUsingLegacyAnimationComponent on a nil value");
		}
	}

	/// <summary>
	/// The component's Transform is pushed with ToLua.Push; transform has no setter.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_transform(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Transform ret = ((TMPro.TMP_Text)obj).transform;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index transform on a nil value");
		}
	}

	/// <summary>
	/// PushSealed is used because RectTransform is a sealed Unity type, so the value's static type
	/// is also its exact runtime type.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_rectTransform(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.RectTransform ret = ((TMPro.TMP_Text)obj).rectTransform;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index rectTransform on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of autoSizeTextContainer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_autoSizeTextContainer(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).autoSizeTextContainer;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index autoSizeTextContainer on a nil value");
		}
	}

	/// <summary>
	/// Mesh is also a sealed Unity type, so it goes through PushSealed like rectTransform; mesh is
	/// read-only from Lua.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mesh(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Mesh ret = ((TMPro.TMP_Text)obj).mesh;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index mesh on a nil value");
		}
	}

	/// <summary>
	/// Boolean read of isVolumetricText.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isVolumetricText(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((TMPro.TMP_Text)obj).isVolumetricText;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isVolumetricText on a nil value");
		}
	}

	/// <summary>
	/// Bounds struct pushed with ToLua.Push; bounds has no setter.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bounds(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Bounds ret = ((TMPro.TMP_Text)obj).bounds;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index bounds on a nil value");
		}
	}

	/// <summary>
	/// textBounds is a separate Bounds property from bounds and is also read-only.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_textBounds(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Bounds ret = ((TMPro.TMP_Text)obj).textBounds;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index textBounds on a nil value");
		}
	}

	/// <summary>
	/// Layout value returned as a number; none of the layout sizes from here to layoutPriority has
	/// a setter.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_flexibleHeight(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).flexibleHeight;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index flexibleHeight on a nil value");
		}
	}

	/// <summary>
	/// Read-only layout width value as a Lua number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_flexibleWidth(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).flexibleWidth;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index flexibleWidth on a nil value");
		}
	}

	/// <summary>
	/// Read-only minimum width as a Lua number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_minWidth(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).minWidth;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index minWidth on a nil value");
		}
	}

	/// <summary>
	/// Read-only minimum height as a Lua number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_minHeight(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).minHeight;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index minHeight on a nil value");
		}
	}

	/// <summary>
	/// Read-only maximum width as a Lua number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_maxWidth(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).maxWidth;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxWidth on a nil value");
		}
	}

	/// <summary>
	/// Read-only maximum height as a Lua number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_maxHeight(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).maxHeight;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxHeight on a nil value");
		}
	}

	/// <summary>
	/// Read-only preferred width as a Lua number; GetPreferredValues offers the same kind of
	/// measure with explicit inputs.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_preferredWidth(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).preferredWidth;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index preferredWidth on a nil value");
		}
	}

	/// <summary>
	/// Read-only preferred height as a Lua number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_preferredHeight(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).preferredHeight;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index preferredHeight on a nil value");
		}
	}

	/// <summary>
	/// Read-only rendered width; GetRenderedValues returns width and height together as a Vector2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_renderedWidth(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).renderedWidth;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index renderedWidth on a nil value");
		}
	}

	/// <summary>
	/// Read-only rendered height as a Lua number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_renderedHeight(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((TMPro.TMP_Text)obj).renderedHeight;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index renderedHeight on a nil value");
		}
	}

	/// <summary>
	/// layoutPriority is an int, so it goes out through lua_pushinteger.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_layoutPriority(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((TMPro.TMP_Text)obj).layoutPriority;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index layoutPriority on a nil value");
		}
	}

	/// <summary>
	/// Pattern shared by every set_ callback: slot 1 holds the component, read unchecked with
	/// ToObject and cast, and slot 2 holds the new value, read with a checking function before the
	/// assignment. Nothing is pushed, so each setter returns 0. A nil component leads to the same
	/// nil-value message as the getters.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_text(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			// CheckString validates slot 2, so a table or boolean assigned to t.text raises a Lua
			// error before the property changes.
			string arg0 = ToLua.CheckString(L, 2);
			self.text = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index text on a nil value");
		}
	}

	/// <summary>
	/// luaL_checkboolean makes t.isRightToLeftText = 1 an error; only true or false are accepted.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isRightToLeftText(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.isRightToLeftText = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isRightToLeftText on a nil value");
		}
	}

	/// <summary>
	/// CheckObject&lt;TMP_FontAsset&gt; checks that slot 2 holds a font asset, so assigning a plain
	/// Material to font fails the check before the property changes.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_font(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			TMPro.TMP_FontAsset arg0 = (TMPro.TMP_FontAsset)ToLua.CheckObject<TMPro.TMP_FontAsset>(L, 2);
			self.font = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index font on a nil value");
		}
	}

	/// <summary>
	/// Slot 2 must pass the Material check before it replaces the shared material.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fontSharedMaterial(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			UnityEngine.Material arg0 = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 2);
			self.fontSharedMaterial = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontSharedMaterial on a nil value");
		}
	}

	/// <summary>
	/// CheckObjectArray&lt;Material&gt; reads slot 2 as a Material array; an element of another
	/// type causes a Lua error instead of a partial assignment.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fontSharedMaterials(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			UnityEngine.Material[] arg0 = ToLua.CheckObjectArray<UnityEngine.Material>(L, 2);
			self.fontSharedMaterials = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontSharedMaterials on a nil value");
		}
	}

	/// <summary>
	/// Same Material check as fontSharedMaterial, but assigned to the fontMaterial property.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fontMaterial(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			UnityEngine.Material arg0 = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 2);
			self.fontMaterial = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontMaterial on a nil value");
		}
	}

	/// <summary>
	/// Array form of set_fontMaterial, read with CheckObjectArray.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fontMaterials(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			UnityEngine.Material[] arg0 = ToLua.CheckObjectArray<UnityEngine.Material>(L, 2);
			self.fontMaterials = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontMaterials on a nil value");
		}
	}

	/// <summary>
	/// ToColor reads slot 2 without the stricter Check used by most setters; the resulting Color is
	/// assigned directly.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_color(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
			self.color = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index color on a nil value");
		}
	}

	/// <summary>
	/// The alpha number is narrowed to float before assignment; luaL_checknumber rejects a
	/// non-number such as a table.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_alpha(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.alpha = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index alpha on a nil value");
		}
	}

	/// <summary>
	/// Requires a real boolean in slot 2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_enableVertexGradient(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.enableVertexGradient = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index enableVertexGradient on a nil value");
		}
	}

	/// <summary>
	/// StackTraits&lt;VertexGradient&gt;.Check reads the struct shape that get_colorGradient
	/// pushes, so a value read from colorGradient can be assigned straight back.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_colorGradient(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			TMPro.VertexGradient arg0 = StackTraits<TMPro.VertexGradient>.Check(L, 2);
			self.colorGradient = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index colorGradient on a nil value");
		}
	}

	/// <summary>
	/// Slot 2 must be a TMP_ColorGradient object, checked by CheckObject&lt;T&gt;.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_colorGradientPreset(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			TMPro.TMP_ColorGradient arg0 = (TMPro.TMP_ColorGradient)ToLua.CheckObject<TMPro.TMP_ColorGradient>(L, 2);
			self.colorGradientPreset = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index colorGradientPreset on a nil value");
		}
	}

	/// <summary>
	/// Slot 2 must be a TMP_SpriteAsset, checked before assignment.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_spriteAsset(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			TMPro.TMP_SpriteAsset arg0 = (TMPro.TMP_SpriteAsset)ToLua.CheckObject<TMPro.TMP_SpriteAsset>(L, 2);
			self.spriteAsset = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index spriteAsset on a nil value");
		}
	}

	/// <summary>
	/// Requires a real boolean; nil is rejected rather than read as false.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_tintAllSprites(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.tintAllSprites = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index tintAllSprites on a nil value");
		}
	}

	/// <summary>
	/// Boolean setter for overrideColorTags, checked by luaL_checkboolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_overrideColorTags(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.overrideColorTags = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index overrideColorTags on a nil value");
		}
	}

	/// <summary>
	/// StackTraits&lt;Color32&gt;.Check reads slot 2 in the same form get_faceColor produces, which
	/// differs from the Color form used by set_color.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_faceColor(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			UnityEngine.Color32 arg0 = StackTraits<UnityEngine.Color32>.Check(L, 2);
			self.faceColor = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index faceColor on a nil value");
		}
	}

	/// <summary>
	/// Color32 setter using the same StackTraits read as set_faceColor.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_outlineColor(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			UnityEngine.Color32 arg0 = StackTraits<UnityEngine.Color32>.Check(L, 2);
			self.outlineColor = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index outlineColor on a nil value");
		}
	}

	/// <summary>
	/// The width is narrowed to float before assignment; no range check is made here.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_outlineWidth(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.outlineWidth = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index outlineWidth on a nil value");
		}
	}

	/// <summary>
	/// The size is narrowed to float; for example, 14.7 is stored as the nearest float to 14.7.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fontSize(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.fontSize = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontSize on a nil value");
		}
	}

	/// <summary>
	/// The Type-based CheckObject checks slot 2 against FontWeight, then the cast unboxes it into
	/// the enum value.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fontWeight(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			TMPro.FontWeight arg0 = (TMPro.FontWeight)ToLua.CheckObject(L, 2, typeof(TMPro.FontWeight));
			self.fontWeight = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontWeight on a nil value");
		}
	}

	/// <summary>
	/// Requires a real boolean in slot 2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_enableAutoSizing(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.enableAutoSizing = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index enableAutoSizing on a nil value");
		}
	}

	/// <summary>
	/// Narrowed to float before assignment; this callback does not compare it with fontSizeMax.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fontSizeMin(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.fontSizeMin = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontSizeMin on a nil value");
		}
	}

	/// <summary>
	/// Narrowed to float before assignment; this callback does not compare it with fontSizeMin.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fontSizeMax(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.fontSizeMax = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontSizeMax on a nil value");
		}
	}

	/// <summary>
	/// Checks slot 2 against FontStyles, then unboxes it into the enum value.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fontStyle(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			TMPro.FontStyles arg0 = (TMPro.FontStyles)ToLua.CheckObject(L, 2, typeof(TMPro.FontStyles));
			self.fontStyle = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontStyle on a nil value");
		}
	}

	/// <summary>
	/// Checks slot 2 against TextAlignmentOptions, then unboxes it before assignment.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_alignment(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			TMPro.TextAlignmentOptions arg0 = (TMPro.TextAlignmentOptions)ToLua.CheckObject(L, 2, typeof(TMPro.TextAlignmentOptions));
			self.alignment = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index alignment on a nil value");
		}
	}

	/// <summary>
	/// Number narrowed to float and assigned; luaL_checknumber rejects a non-numeric value.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_characterSpacing(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.characterSpacing = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index characterSpacing on a nil value");
		}
	}

	/// <summary>
	/// Same float narrowing as characterSpacing, applied to wordSpacing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_wordSpacing(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.wordSpacing = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index wordSpacing on a nil value");
		}
	}

	/// <summary>
	/// Float setter for lineSpacing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_lineSpacing(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.lineSpacing = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index lineSpacing on a nil value");
		}
	}

	/// <summary>
	/// Float setter for lineSpacingAdjustment.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_lineSpacingAdjustment(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.lineSpacingAdjustment = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index lineSpacingAdjustment on a nil value");
		}
	}

	/// <summary>
	/// Float setter for paragraphSpacing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_paragraphSpacing(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.paragraphSpacing = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index paragraphSpacing on a nil value");
		}
	}

	/// <summary>
	/// Float setter for characterWidthAdjustment.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_characterWidthAdjustment(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.characterWidthAdjustment = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index characterWidthAdjustment on a nil value");
		}
	}

	/// <summary>
	/// Requires a real boolean in slot 2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_enableWordWrapping(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.enableWordWrapping = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index enableWordWrapping on a nil value");
		}
	}

	/// <summary>
	/// Takes a single number, narrowed to float, matching the single float that
	/// get_wordWrappingRatios returns.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_wordWrappingRatios(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.wordWrappingRatios = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index wordWrappingRatios on a nil value");
		}
	}

	/// <summary>
	/// Checks slot 2 against TextOverflowModes before unboxing and assigning it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_overflowMode(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			TMPro.TextOverflowModes arg0 = (TMPro.TextOverflowModes)ToLua.CheckObject(L, 2, typeof(TMPro.TextOverflowModes));
			self.overflowMode = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index overflowMode on a nil value");
		}
	}

	/// <summary>
	/// Slot 2 must itself be a TMP_Text, checked with CheckObject&lt;T&gt; before it is assigned as
	/// the linked component.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_linkedTextComponent(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			TMPro.TMP_Text arg0 = (TMPro.TMP_Text)ToLua.CheckObject<TMPro.TMP_Text>(L, 2);
			self.linkedTextComponent = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index linkedTextComponent on a nil value");
		}
	}

	/// <summary>
	/// Boolean setter for isLinkedTextComponent.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isLinkedTextComponent(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.isLinkedTextComponent = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isLinkedTextComponent on a nil value");
		}
	}

	/// <summary>
	/// Boolean setter for enableKerning.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_enableKerning(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.enableKerning = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index enableKerning on a nil value");
		}
	}

	/// <summary>
	/// extraPadding takes a boolean here, matching its getter.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_extraPadding(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.extraPadding = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index extraPadding on a nil value");
		}
	}

	/// <summary>
	/// Boolean setter for richText.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_richText(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.richText = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index richText on a nil value");
		}
	}

	/// <summary>
	/// Boolean setter for parseCtrlCharacters.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_parseCtrlCharacters(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.parseCtrlCharacters = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index parseCtrlCharacters on a nil value");
		}
	}

	/// <summary>
	/// Boolean setter for isOverlay.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isOverlay(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.isOverlay = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isOverlay on a nil value");
		}
	}

	/// <summary>
	/// Boolean setter for isOrthographic.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isOrthographic(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.isOrthographic = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isOrthographic on a nil value");
		}
	}

	/// <summary>
	/// Boolean setter for enableCulling.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_enableCulling(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.enableCulling = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index enableCulling on a nil value");
		}
	}

	/// <summary>
	/// Boolean setter for ignoreRectMaskCulling.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ignoreRectMaskCulling(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.ignoreRectMaskCulling = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ignoreRectMaskCulling on a nil value");
		}
	}

	/// <summary>
	/// Boolean setter for ignoreVisibility.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ignoreVisibility(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.ignoreVisibility = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ignoreVisibility on a nil value");
		}
	}

	/// <summary>
	/// Checks slot 2 against TextureMappingOptions, then unboxes and assigns it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_horizontalMapping(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			TMPro.TextureMappingOptions arg0 = (TMPro.TextureMappingOptions)ToLua.CheckObject(L, 2, typeof(TMPro.TextureMappingOptions));
			self.horizontalMapping = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index horizontalMapping on a nil value");
		}
	}

	/// <summary>
	/// Same enum check as horizontalMapping, applied to the vertical property.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_verticalMapping(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			TMPro.TextureMappingOptions arg0 = (TMPro.TextureMappingOptions)ToLua.CheckObject(L, 2, typeof(TMPro.TextureMappingOptions));
			self.verticalMapping = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index verticalMapping on a nil value");
		}
	}

	/// <summary>
	/// Float setter for mappingUvLineOffset.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mappingUvLineOffset(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.mappingUvLineOffset = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index mappingUvLineOffset on a nil value");
		}
	}

	/// <summary>
	/// Checks slot 2 against TextRenderFlags before unboxing it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_renderMode(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			TMPro.TextRenderFlags arg0 = (TMPro.TextRenderFlags)ToLua.CheckObject(L, 2, typeof(TMPro.TextRenderFlags));
			self.renderMode = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index renderMode on a nil value");
		}
	}

	/// <summary>
	/// Checks slot 2 against VertexSortingOrder before unboxing it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_geometrySortingOrder(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			TMPro.VertexSortingOrder arg0 = (TMPro.VertexSortingOrder)ToLua.CheckObject(L, 2, typeof(TMPro.VertexSortingOrder));
			self.geometrySortingOrder = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index geometrySortingOrder on a nil value");
		}
	}

	/// <summary>
	/// Boolean setter for vertexBufferAutoSizeReduction.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_vertexBufferAutoSizeReduction(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.vertexBufferAutoSizeReduction = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index vertexBufferAutoSizeReduction on a nil value");
		}
	}

	/// <summary>
	/// The int cast truncates toward zero, so 3.9 becomes 3 and -0.5 becomes 0; no range check is
	/// made here.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_firstVisibleCharacter(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.firstVisibleCharacter = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index firstVisibleCharacter on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion, so assigning 9.99 stores 9, and the getter then reads back 9.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_maxVisibleCharacters(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.maxVisibleCharacters = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxVisibleCharacters on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion for the word limit; for example, 2.5 becomes 2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_maxVisibleWords(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.maxVisibleWords = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxVisibleWords on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion for the line limit.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_maxVisibleLines(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.maxVisibleLines = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxVisibleLines on a nil value");
		}
	}

	/// <summary>
	/// Boolean setter for useMaxVisibleDescender.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_useMaxVisibleDescender(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.useMaxVisibleDescender = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index useMaxVisibleDescender on a nil value");
		}
	}

	/// <summary>
	/// The page number is truncated to int, so 2.5 selects 2; this callback makes no check against
	/// how many pages exist.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_pageToDisplay(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.pageToDisplay = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index pageToDisplay on a nil value");
		}
	}

	/// <summary>
	/// ToVector4 converts slot 2 without a separate Check call, the counterpart of the ToLua.Push
	/// in get_margin.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_margin(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			UnityEngine.Vector4 arg0 = ToLua.ToVector4(L, 2);
			self.margin = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index margin on a nil value");
		}
	}

	/// <summary>
	/// Lets Lua set the changed flag directly; the value must be a real boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_havePropertiesChanged(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.havePropertiesChanged = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index havePropertiesChanged on a nil value");
		}
	}

	/// <summary>
	/// Boolean setter for isUsingLegacyAnimationComponent.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isUsingLegacyAnimationComponent(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.isUsingLegacyAnimationComponent = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isUsingLegacyAnimationComponent on a nil value");
		}
	}

	/// <summary>
	/// Boolean setter for autoSizeTextContainer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_autoSizeTextContainer(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.autoSizeTextContainer = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index autoSizeTextContainer on a nil value");
		}
	}

	/// <summary>
	/// Boolean setter for isVolumetricText; like every setter here, it returns 0 because nothing is
	/// pushed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isVolumetricText(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TMP_Text self = (TMPro.TMP_Text)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.isVolumetricText = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isVolumetricText on a nil value");
		}
	}
}
