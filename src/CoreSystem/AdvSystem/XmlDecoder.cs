/*
 * Turns a scenario script into a ViewControlRoot of cut records. Text is first gathered through
 * XmlPreProcess, which is handed the pre-process objects found by reflection. The text is then
 * joined and loaded as XML. Each Cut element becomes a ViewControlDataLoad that starts empty, from
 * an exp template, or from the previous regular cut. Its child elements are dispatched by name in
 * parseStandard to fill sprites, camera, window text, effects, audio, jumps and choices, with the
 * valueSetter family keeping existing values when an attribute is missing or empty. After each cut
 * the post-process objects run and the cut is appended to the root; any exception inside a cut
 * ends the parse with a null result.
 */
namespace CoreSystem.AdvSystem
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Xml;
    using UnityEngine;

    /// <summary>
    /// Holds the reflection-discovered pre and post processes and an XmlDataBase that persist
    /// across calls, so one instance can decode many files; the state of a single parse lives in
    /// locals of execParsing.
    /// </summary>
    public class XmlDecoder
    {
        private int m_importCount;

        public ViewControlRoot cutdata;

        public bool logOutEnable;

        /// <summary>
        /// Instances of every type marked XmlPostDecoderEventAttribute; each runs once per cut, exp
        /// templates included, and receives the Cut's option attribute and the block.
        /// </summary>
        private List<XmlPrePostProcessBass> _xmlPostProcess;

        /// <summary>
        /// Holds at most one instance: when several types carry the priority attribute, the one
        /// enumerated last overwrites the others. It runs after every entry of _xmlPostProcess and
        /// receives only the block.
        /// </summary>
        private XmlPrePostProcessBass _xmlPostProcessPri;

        /// <summary>
        /// Filled from types marked XmlPreDecoderEventAttribute and handed to a new XmlPreProcess
        /// on every setPreDecodeTxt call.
        /// </summary>
        private List<XmlPrePostProcessBass> _xmlPreProcess;

        /// <summary>
        /// Passed with outobj.assets to each stored cut's GetAssets call.
        /// </summary>
        private XmlDataBase _xdb;

        /// <summary>
        /// Offset added to the z component of sprite and background positions, of their move
        /// targets and of light positions; camera position and rotation get 0 instead.
        /// </summary>
        private float m_zero = 989.092f;

        public bool isProg = true;

        public int ProgCount = 1;

        public int ProgMax = 1;


        /// <summary>
        /// Three loop modes, with ordinals 0 to 2 in declaration order.
        /// </summary>
        public enum loopString
        {
            none,

            loop,

            pingPong
        }

        /// <summary>
        /// Easing names accepted by the int attribute of move elements. getAvgViewImageMoveData
        /// stores the ordinal, so inserting or reordering members changes the numbers written into
        /// move data. Example: easeInCubic is 3 and linear is 21.
        /// </summary>
        public enum typeString
        {
            easeInQuad,

            easeOutQuad,

            easeInOutQuad,

            easeInCubic,

            easeOutCubic,

            easeInOutCubic,

            easeInQuart,

            easeOutQuart,

            easeInOutQuart,

            easeInQuint,

            easeOutQuint,

            easeInOutQuint,

            easeInSine,

            easeOutSine,

            easeInOutSine,

            easeInExpo,

            easeOutExpo,

            easeInOutExpo,

            easeInCirc,

            easeOutCirc,

            easeInOutCirc,

            linear,

            spring,

            easeInBounce,

            easeOutBounce,

            easeInOutBounce,

            easeInBack,

            easeOutBack,

            easeInOutBack,

            easeInElastic,

            easeOutElastic,

            easeInOutElastic,

            shake,

            punch
        }

        /// <summary>
        /// Builds the process lists at once, so constructing a decoder walks every type in every
        /// assembly loaded at that moment; assemblies loaded later are seen only if SetPrePostEvent
        /// is called again.
        /// </summary>
        public XmlDecoder()
        {
            cutdata = new ViewControlRoot();
            _xdb = new XmlDataBase();
            SetPrePostEvent();
        }

        /// <summary>
        /// Replaces all three process holders, then checks each type for the priority, pre and post
        /// attributes in that order; because of the else-if chain a type is registered in one role
        /// only. Activator.CreateInstance needs a public parameterless constructor, and the cast
        /// requires each marked type to derive from XmlPrePostProcessBass. Passing true also finds
        /// attributes inherited from base classes.
        /// </summary>
        public void SetPrePostEvent()
        {
            _xmlPreProcess = new List<XmlPrePostProcessBass>();
            _xmlPostProcess = new List<XmlPrePostProcessBass>();
            _xmlPostProcessPri = null;
            foreach (var _assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (var _type in _assembly.GetTypes())
                {
                    if (_type.GetCustomAttributes(typeof(XmlPostDecoderEventPriorityAttribute), true).Length > 0)
                        _xmlPostProcessPri = (XmlPrePostProcessBass)Activator.CreateInstance(_type);
                    else if (_type.GetCustomAttributes(typeof(XmlPreDecoderEventAttribute), true).Length > 0)
                        _xmlPreProcess.Add((XmlPrePostProcessBass)Activator.CreateInstance(_type));
                    else if (_type.GetCustomAttributes(typeof(XmlPostDecoderEventAttribute), true).Length > 0)
                        _xmlPostProcess.Add((XmlPrePostProcessBass)Activator.CreateInstance(_type));
                }
            }
        }

        /// <summary>
        /// Decodes one script file into a fresh root. now and max only pass through to
        /// XmlPreProcess. The result of execParsing is not checked, so a failed parse still returns
        /// this root, holding the cuts added before the failure, or none if the XML did not load.
        /// </summary>
        public ViewControlRoot GetDecodeExec(string inFile, int now, int max)
        {
            var _temp = new ViewControlRoot();
            _temp.fileName = Path.GetFileNameWithoutExtension(inFile);
            SetDecodeParsTxt(inFile, _temp, now, max);
            return _temp;
        }

        /// <summary>
        /// Joins the preprocessed strings with no separator, so line breaks survive only if the
        /// strings carry them. It then parses the joined text into outobj, whose cuts are cleared
        /// first.
        /// </summary>
        public void SetDecodeParsTxt(string fn, ViewControlRoot outobj, int now, int max)
        {
            var _intxt = setPreDecodeTxt(fn, now, max);
            var _sb = new StringBuilder();
            for (var _index = 0; _index < _intxt.Count; ++_index)
            {
                _sb.Append(_intxt[_index]);
            }
            execParsing(outobj, _sb.ToString(), fn);
        }

        /// <summary>
        /// Resets m_importCount, then has a new XmlPreProcess over the registered pre-processes
        /// fill a list for file fn. The false argument and now/max pass straight through. The list
        /// returned is the same one that was filled.
        /// </summary>
        public List<string> setPreDecodeTxt(string fn, int now, int max)
        {
            List<string> tButteredText = new List<string>();
            List<string> tReadlines;
            m_importCount = 0;
            new XmlPreProcess(_xmlPreProcess).SetImportTxt(fn, tButteredText, false, now, max);
            tReadlines = tButteredText;
            return tReadlines;
        }

        /// <summary>
        /// Each valueSetter overload returns the default s when attribute tg is absent or empty,
        /// and the parsed attribute value otherwise, so callers pass the current field to keep
        /// inherited values. Example: with time="0.5" the float overload returns 0.5f, and with
        /// time="" it returns s unchanged.
        /// </summary>
        public string valueSetter(string s, string tg, XmlNode n)
        {
            if (n.Attributes[tg] != null && !string.IsNullOrEmpty(n.Attributes[tg].Value))
                return n.Attributes[tg].Value;
            return s;
        }

        /// <summary>
        /// bool.Parse accepts True or False in any letter case, with surrounding white space.
        /// Anything else, such as 1 or yes, throws FormatException, which ends the whole parse in
        /// execParsing.
        /// </summary>
        public bool valueSetter(bool s, string tg, XmlNode n)
        {
            if (n.Attributes[tg] != null && !string.IsNullOrEmpty(n.Attributes[tg].Value))
                return bool.Parse(n.Attributes[tg].Value);
            return s;
        }

        /// <summary>
        /// int.Parse uses the current culture and accepts no decimal point, so a value such as 1.5
        /// throws.
        /// </summary>
        public int valueSetter(int s, string tg, XmlNode n)
        {
            if (n.Attributes[tg] != null && !string.IsNullOrEmpty(n.Attributes[tg].Value))
                return int.Parse(n.Attributes[tg].Value);
            return s;
        }

        /// <summary>
        /// Parsed with the invariant culture, so a dot is the decimal separator whatever the system
        /// locale.
        /// </summary>
        public float valueSetter(float s, string tg, XmlNode n)
        {
            if (n.Attributes[tg] != null && !string.IsNullOrEmpty(n.Attributes[tg].Value))
                return float.Parse(n.Attributes[tg].Value, CultureInfo.InvariantCulture);
            return s;
        }

        /// <summary>
        /// Same rules as the XmlNode overloads, but reads from an attribute collection already
        /// taken from the node.
        /// </summary>
        public string valueSetter(string s, string tg, XmlAttributeCollection xa)
        {
            if (xa[tg] != null && !string.IsNullOrEmpty(xa[tg].Value))
                return xa[tg].Value;
            return s;
        }

        public bool valueSetter(bool s, string tg, XmlAttributeCollection xa)
        {
            if (xa[tg] != null && !string.IsNullOrEmpty(xa[tg].Value))
                return bool.Parse(xa[tg].Value);
            return s;
        }

        public int valueSetter(int s, string tg, XmlAttributeCollection xa)
        {
            if (xa[tg] != null && !string.IsNullOrEmpty(xa[tg].Value))
                return int.Parse(xa[tg].Value);
            return s;
        }

        public float valueSetter(float s, string tg, XmlAttributeCollection xa)
        {
            if (xa[tg] != null && !string.IsNullOrEmpty(xa[tg].Value))
                return float.Parse(xa[tg].Value, CultureInfo.InvariantCulture);
            return s;
        }

        /// <summary>
        /// Returns the concatenated text of all descendant text nodes, or an empty string; callers
        /// test the result for emptiness before using it.
        /// </summary>
        public string valueSetterInner(XmlNode n)
        {
            if (n.InnerText != null && !string.IsNullOrEmpty(n.InnerText))
                return n.InnerText;
            return string.Empty;
        }

        /// <summary>
        /// Builds one choice entry. id comes from the digit in the element name, and enable, label
        /// and file override the defaults of a new ViewSelectData only when present. The element's
        /// inner text becomes the choice text.
        /// </summary>
        public ViewSelectData valueSetterSelecter(XmlAttributeCollection nd, XmlNode n, int i)
        {
            var result = new ViewSelectData();
            result.id = i;
            result.enable = valueSetter(result.enable, "enable", nd);
            result.jumplabel = valueSetter(result.jumplabel, "label", nd);
            result.jumpfile = valueSetter(result.jumpfile, "file", nd);
            result.text = valueSetterInner(n);
            return result;
        }

        /// <summary>
        /// Loads the joined text as XML, copies the root's event attribute to fileEvent, and walks
        /// every Cut element in document order. GetElementsByTagName searches the whole tree, so
        /// nested Cut elements count too. Returns the last block built, or null when there are no
        /// Cut elements, the XML fails to load, or any cut throws. On a failure outobj keeps the
        /// cuts added so far, and count stays at the value set by the last stored cut.
        /// </summary>
        public ViewControlDataLoad execParsing(ViewControlRoot outobj, string inobj, string fn)
        {
            var _index = 0;
            var _expEnable = false;
            ViewControlDataLoad _nblock = null;
            ViewControlDataLoad _expblock = null;
            // Clearing first makes the method replace, not extend, the cuts already in outobj.
            outobj.cuts.Clear();
            var _cutCount = 0;
            var _mPos = -1;
            var _isname = false;
            var _istext = false;
            // Last regular cut, neither control nor select; over and select cuts start from a copy
            // of it.
            ViewControlDataLoad _pblocl = null;
            var _splitStr = new[]
            {
                ',', ';'
            };
            // Stores the name with its extension and drops any directory part.
            outobj.fileName = Path.GetFileName(fn);
            XmlNodeList _nodelist;
            try
            {
                var _doc = new XmlDocument();
                // With no resolver, external DTDs and entities named in the text are not fetched.
                _doc.XmlResolver = null;
                _doc.Load(new StringReader(inobj));
                var _root = _doc.DocumentElement;
                var _event = _root.Attributes["event"];
                if (_event != null)
                    outobj.fileEvent = _event.Value;

                _nodelist = _doc.GetElementsByTagName("Cut");
            }
            catch (XmlException)
            {
                return null;
            }

            var _str = string.Empty;
            // _cutCount counts stored cuts only: exp cuts leave through continue before it
            // advances, and labels are registered against it.
            for (var _j = 0; _j < _nodelist.Count; _j++)
            {
                try
                {
                    _index = _j;
                    var _node = _nodelist[_j];
                    var _attrs = _node.Attributes;
                    // A Cut without a type attribute throws here, so the whole parse returns null.
                    _str = _attrs["type"].Value;
                    _mPos = -1;

                    // An exp cut defines a template. It starts empty, skips the mode, cutLine,
                    // filetag and subtitle attributes, and once its children are parsed it is
                    // saved in _expblock instead of being stored. After any exp has been seen,
                    // each later new cut starts from a copy of the latest template.
                    if (_str == "exp")
                    {
                        _expEnable = true;

                        _nblock = new ViewControlDataLoad();
                    }
                    else
                    {
                        if (_str == "new")
                        {
                            if (_expEnable)
                                _nblock = new ViewControlDataLoad(_expblock);
                            else
                                _nblock = new ViewControlDataLoad();
                        }
                        else if (_str == "over")
                        {
                            // over continues from the previous regular cut, or from an empty block
                            // when there is none yet.
                            if (_pblocl != null)
                                _nblock = new ViewControlDataLoad(_pblocl);
                            else
                                _nblock = new ViewControlDataLoad();
                        }
                        else if (_str == "control")
                        {
                            // control cuts start empty and are flagged, so they never become the
                            // base for later over or select cuts.
                            _nblock = new ViewControlDataLoad();
                            _nblock.controlCut = true;
                        }
                        else if (_str == "select")
                        {
                            // select keeps the previous regular cut's window, effects and text,
                            // because the window and effect resets below are skipped for it.
                            _nblock = new ViewControlDataLoad(_pblocl);
                            _nblock.select_enable = true;
                        }

                        // These attributes are read over values taken from the base block, so a
                        // missing attribute inherits the base's value. Any type string other than
                        // the five handled leaves _nblock as the block from the previous
                        // iteration.
                        _nblock.cutTag = valueSetter(_nblock.cutTag, "mode", _attrs);
                        _nblock.cutLine = valueSetter(_nblock.cutLine, "cutLine", _attrs);
                        _index = _nblock.cutLine;
                        _nblock.fileTag = valueSetter(_nblock.fileTag, "filetag", _attrs);
                        _nblock.subTitle = valueSetter(_nblock.subTitle, "subtitle", _attrs);
                    }

                    // Jump, audio and move data are reset on every cut, template copies included,
                    // before any child is read, so children write into reset state.
                    _nblock.clearJump();
                    _nblock.audio.Reset();

                    _nblock.clearMove();

                    // 変数の初期化
                    _isname = false;
                    _istext = false;

                    // Non-select cuts reset window and effect and turn the window off; a Text,
                    // Window or WindowEnable child has to turn it on again.
                    if (_nblock.select_enable == false)
                    {
                        _nblock.window.Reset();
                        _nblock.effect.Reset();
                        _nblock.window_enable = false;
                    }

                    // Children are parsed in document order. A later element overrides an earlier
                    // one that writes the same field, and a SpriteClear placed before a Sprite
                    // removes the old entry first.
                    var _childs = _node.ChildNodes;
                    for (var _i = 0; _i < _childs.Count; _i++)
                        parseStandard(_nblock, _childs[_i], ref _isname, ref _istext);

                    // 拡張用
                    for (var _exc = 0; _exc < _xmlPostProcess.Count; _exc++)
                        _xmlPostProcess[_exc].OnProcess(new object[]
                        {
                            valueSetter(string.Empty, "option", _node), _nblock
                        });
                    // Runs after every entry of _xmlPostProcess, each of which was given the Cut's
                    // option attribute, empty when absent, plus the block. All of them run after
                    // the children and before the exp check, so templates pass through them too.
                    if (_xmlPostProcessPri != null)
                        _xmlPostProcessPri.OnProcess(new object[]
                        {
                            _nblock
                        });

                    // The template is kept as a copy and not added to cuts, so it takes no cut
                    // index and never becomes _pblocl.
                    if (_str == "exp")
                    {
                        _expblock = new ViewControlDataLoad(_nblock);
                        continue;
                    }

                    // A window keeps its name and tag only if this cut's children set isname, and
                    // its texts only if they set istext; otherwise values inherited from the base
                    // are cleared. Example: an over cut with no Text child shows an empty window
                    // text even though the previous cut had text.
                    if (!_nblock.select_enable)
                    {
                        if (!_isname)
                        {
                            _nblock.window.name = string.Empty;
                            _nblock.window.tag = string.Empty;
                        }

                        if (!_istext)
                        {
                            // Clears all five text slots, the same slots parseStandard writes.
                            for (var _i = 0; _i < 5; _i++)
                                _nblock.window.texts[_i] = string.Empty;
                        }
                    }

                    // The label points at the index the cut is about to take. Example: cuts new,
                    // exp, then new with a LabelName give that label index 1, because the exp cut
                    // is not counted.
                    if (!string.IsNullOrEmpty(_nblock.labelname))
                        outobj.setLabel(_cutCount, _nblock.labelname);

                    // Assets are gathered from the full block before Optimization.
                    _nblock.GetAssets(outobj.assets, _xdb);
                    if (_mPos >= 0)
                        outobj.cuts[_mPos] = _nblock.Optimization();
                    else
                        outobj.cuts.Add(_nblock.Optimization());

                    // Only regular cuts become the base for over and select, and the copy is taken
                    // after the cut is stored.
                    if (_nblock.controlCut == false && _nblock.select_enable == false)
                        _pblocl = new ViewControlDataLoad(_nblock);
                }
                catch (Exception)
                {
                    // Any failure, such as a malformed number, abandons the remaining Cut
                    // elements.
                    return null;
                }

                ++_cutCount;
                // count is updated after each stored cut so it matches the number of cuts added so
                // far.
                outobj.count = _cutCount;

                // controlCall is reset on the block only after it has been stored and copied into
                // _pblocl.
                _nblock.controlCall = 0;
            }

            // The last block processed, which is the template itself when the final Cut is exp.
            return _nblock;
        }

        /// <summary>
        /// Applies one child element of a Cut to the block by its element name. Names with no case
        /// are ignored, and exceptions from attribute parsing propagate to execParsing. isname and
        /// istext report whether this child supplied a speaker name or tag and a main text line;
        /// execParsing uses them to decide which inherited window content to clear.
        /// </summary>
        public void parseStandard(ViewControlDataLoad stage, XmlNode nd, ref bool isname, ref bool istext)
        {
            var _splitStr = new[]
            {
                ',', ';'
            };
            var _defaultData = string.Empty;
            var _str = string.Empty;
            var _innertext = valueSetterInner(nd);
            var _attrs = nd.Attributes;
            switch (nd.Name)
            {
                // Appends the marker to fileTag on each occurrence, so two elements add it twice.
                case "SaveFileTag":
                    stage.fileTag += "saveTagControl;";
                    break;
                case "ControlCall":
                    stage.controlCall = valueSetter(stage.controlCall, "type", _attrs);
                    break;

                // Clears the 3D background image and all three sprite lists; the numbered clears
                // below remove one main sprite at a time.
                case "SpriteClearALL":
                    stage.bg3dimage.image = string.Empty;
                    stage.bgimage.Clear();
                    stage.mainimage.Clear();
                    stage.subimage.Clear();
                    break;
                case "BgSpriteClear":
                    stage.bgimage.Clear();
                    break;
                case "SpriteClear":
                    stage.mainimage.Clear();
                    break;
                case "SubSpriteClear":
                    stage.subimage.Clear();
                    break;
                // Removes only the main sprite with that id; nothing happens when it is absent.
                case "SpriteClear_0":
                    ClearViewImageData(stage.mainimage, 0);
                    break;
                case "SpriteClear_1":
                    ClearViewImageData(stage.mainimage, 1);
                    break;
                case "SpriteClear_2":
                    ClearViewImageData(stage.mainimage, 2);
                    break;
                case "SpriteClear_3":
                    ClearViewImageData(stage.mainimage, 3);
                    break;
                case "SpriteClear_4":
                    ClearViewImageData(stage.mainimage, 4);
                    break;
                case "SpriteClear_5":
                    ClearViewImageData(stage.mainimage, 5);
                    break;
                case "SpriteClear_6":
                    ClearViewImageData(stage.mainimage, 6);
                    break;
                case "SpriteClear_7":
                    ClearViewImageData(stage.mainimage, 7);
                    break;
                case "SpriteClear_8":
                    ClearViewImageData(stage.mainimage, 8);
                    break;
                case "SpriteClear_9":
                    ClearViewImageData(stage.mainimage, 9);
                    break;

                // Background layers 0 to 7; a newly created layer gets pivot (0.5, 0.5).
                case "BgSprite_0":
                    SetViewImageData(stage.bgimage, _attrs, 0, 0.5f, 0.5f);
                    break;
                case "BgSprite_1":
                    SetViewImageData(stage.bgimage, _attrs, 1, 0.5f, 0.5f);
                    break;
                case "BgSprite_2":
                    SetViewImageData(stage.bgimage, _attrs, 2, 0.5f, 0.5f);
                    break;
                case "BgSprite_3":
                    SetViewImageData(stage.bgimage, _attrs, 3, 0.5f, 0.5f);
                    break;
                case "BgSprite_4":
                    SetViewImageData(stage.bgimage, _attrs, 4, 0.5f, 0.5f);
                    break;
                case "BgSprite_5":
                    SetViewImageData(stage.bgimage, _attrs, 5, 0.5f, 0.5f);
                    break;
                case "BgSprite_6":
                    SetViewImageData(stage.bgimage, _attrs, 6, 0.5f, 0.5f);
                    break;
                case "BgSprite_7":
                    SetViewImageData(stage.bgimage, _attrs, 7, 0.5f, 0.5f);
                    break;

                // Move elements target the layer with that id, creating an empty one if it does
                // not exist yet, and append a move step whose z target is offset by m_zero.
                case "BgSpriteM_0":
                    getAvgViewImageMoveData(searchViewImageData(stage.bgimage, 0), _attrs, m_zero);
                    break;
                case "BgSpriteM_1":
                    getAvgViewImageMoveData(searchViewImageData(stage.bgimage, 1), _attrs, m_zero);
                    break;
                case "BgSpriteM_2":
                    getAvgViewImageMoveData(searchViewImageData(stage.bgimage, 2), _attrs, m_zero);
                    break;
                case "BgSpriteM_3":
                    getAvgViewImageMoveData(searchViewImageData(stage.bgimage, 3), _attrs, m_zero);
                    break;
                case "BgSpriteM_4":
                    getAvgViewImageMoveData(searchViewImageData(stage.bgimage, 4), _attrs, m_zero);
                    break;
                case "BgSpriteM_5":
                    getAvgViewImageMoveData(searchViewImageData(stage.bgimage, 5), _attrs, m_zero);
                    break;
                case "BgSpriteM_6":
                    getAvgViewImageMoveData(searchViewImageData(stage.bgimage, 6), _attrs, m_zero);
                    break;
                case "BgSpriteM_7":
                    getAvgViewImageMoveData(searchViewImageData(stage.bgimage, 7), _attrs, m_zero);
                    break;

                // Main sprites 0 to 19, where new entries get pivot (0.5, 0.0); move elements
                // exist only for ids 0 to 9.
                case "Sprite_0":
                    SetViewImageData(stage.mainimage, _attrs, 0, 0.5f, 0.0f);
                    break;
                case "Sprite_1":
                    SetViewImageData(stage.mainimage, _attrs, 1, 0.5f, 0.0f);
                    break;
                case "Sprite_2":
                    SetViewImageData(stage.mainimage, _attrs, 2, 0.5f, 0.0f);
                    break;
                case "Sprite_3":
                    SetViewImageData(stage.mainimage, _attrs, 3, 0.5f, 0.0f);
                    break;
                case "Sprite_4":
                    SetViewImageData(stage.mainimage, _attrs, 4, 0.5f, 0.0f);
                    break;
                case "Sprite_5":
                    SetViewImageData(stage.mainimage, _attrs, 5, 0.5f, 0.0f);
                    break;
                case "Sprite_6":
                    SetViewImageData(stage.mainimage, _attrs, 6, 0.5f, 0.0f);
                    break;
                case "Sprite_7":
                    SetViewImageData(stage.mainimage, _attrs, 7, 0.5f, 0.0f);
                    break;
                case "Sprite_8":
                    SetViewImageData(stage.mainimage, _attrs, 8, 0.5f, 0.0f);
                    break;
                case "Sprite_9":
                    SetViewImageData(stage.mainimage, _attrs, 9, 0.5f, 0.0f);
                    break;
                case "Sprite_10":
                    SetViewImageData(stage.mainimage, _attrs, 10, 0.5f, 0.0f);
                    break;
                case "Sprite_11":
                    SetViewImageData(stage.mainimage, _attrs, 11, 0.5f, 0.0f);
                    break;
                case "Sprite_12":
                    SetViewImageData(stage.mainimage, _attrs, 12, 0.5f, 0.0f);
                    break;
                case "Sprite_13":
                    SetViewImageData(stage.mainimage, _attrs, 13, 0.5f, 0.0f);
                    break;
                case "Sprite_14":
                    SetViewImageData(stage.mainimage, _attrs, 14, 0.5f, 0.0f);
                    break;
                case "Sprite_15":
                    SetViewImageData(stage.mainimage, _attrs, 15, 0.5f, 0.0f);
                    break;
                case "Sprite_16":
                    SetViewImageData(stage.mainimage, _attrs, 16, 0.5f, 0.0f);
                    break;
                case "Sprite_17":
                    SetViewImageData(stage.mainimage, _attrs, 17, 0.5f, 0.0f);
                    break;
                case "Sprite_18":
                    SetViewImageData(stage.mainimage, _attrs, 18, 0.5f, 0.0f);
                    break;
                case "Sprite_19":
                    SetViewImageData(stage.mainimage, _attrs, 19, 0.5f, 0.0f);
                    break;
                case "SpriteM_0":
                    getAvgViewImageMoveData(searchViewImageData(stage.mainimage, 0), _attrs, m_zero);
                    break;
                case "SpriteM_1":
                    getAvgViewImageMoveData(searchViewImageData(stage.mainimage, 1), _attrs, m_zero);
                    break;
                case "SpriteM_2":
                    getAvgViewImageMoveData(searchViewImageData(stage.mainimage, 2), _attrs, m_zero);
                    break;
                case "SpriteM_3":
                    getAvgViewImageMoveData(searchViewImageData(stage.mainimage, 3), _attrs, m_zero);
                    break;
                case "SpriteM_4":
                    getAvgViewImageMoveData(searchViewImageData(stage.mainimage, 4), _attrs, m_zero);
                    break;
                case "SpriteM_5":
                    getAvgViewImageMoveData(searchViewImageData(stage.mainimage, 5), _attrs, m_zero);
                    break;
                case "SpriteM_6":
                    getAvgViewImageMoveData(searchViewImageData(stage.mainimage, 6), _attrs, m_zero);
                    break;
                case "SpriteM_7":
                    getAvgViewImageMoveData(searchViewImageData(stage.mainimage, 7), _attrs, m_zero);
                    break;
                case "SpriteM_8":
                    getAvgViewImageMoveData(searchViewImageData(stage.mainimage, 8), _attrs, m_zero);
                    break;
                case "SpriteM_9":
                    getAvgViewImageMoveData(searchViewImageData(stage.mainimage, 9), _attrs, m_zero);
                    break;

                // Sub sprites 0 to 9, new entries with pivot (0.5, 0.5); no move elements are
                // handled for them.
                case "SubSprite_0":
                    SetViewImageData(stage.subimage, _attrs, 0, 0.5f, 0.5f);
                    break;
                case "SubSprite_1":
                    SetViewImageData(stage.subimage, _attrs, 1, 0.5f, 0.5f);
                    break;
                case "SubSprite_2":
                    SetViewImageData(stage.subimage, _attrs, 2, 0.5f, 0.5f);
                    break;
                case "SubSprite_3":
                    SetViewImageData(stage.subimage, _attrs, 3, 0.5f, 0.5f);
                    break;
                case "SubSprite_4":
                    SetViewImageData(stage.subimage, _attrs, 4, 0.5f, 0.5f);
                    break;
                case "SubSprite_5":
                    SetViewImageData(stage.subimage, _attrs, 5, 0.5f, 0.5f);
                    break;
                case "SubSprite_6":
                    SetViewImageData(stage.subimage, _attrs, 6, 0.5f, 0.5f);
                    break;
                case "SubSprite_7":
                    SetViewImageData(stage.subimage, _attrs, 7, 0.5f, 0.5f);
                    break;
                case "SubSprite_8":
                    SetViewImageData(stage.subimage, _attrs, 8, 0.5f, 0.5f);
                    break;
                case "SubSprite_9":
                    SetViewImageData(stage.subimage, _attrs, 9, 0.5f, 0.5f);
                    break;
                case "CameraPos":
                    // Camera position and rotation take no z offset, unlike sprite positions.
                    stage.camrrapos.transform.position = valueSetterVecA(stage.camrrapos.transform.position, "pos", _attrs,0f);
                    stage.camrrapos.transform.rotation = valueSetterVecA(stage.camrrapos.transform.rotation, "rot", _attrs,0f);
                    break;
                case "CameraPosM":
                    // Camera moves are appended to camrrapos's own move list with a zero z offset.
                    getAvgViewImageMoveData(stage.camrrapos, _attrs, 0f);
                    break;
                case "FollowCamera":
                    stage.followCamera = valueSetter(stage.followCamera, "enable", _attrs);
                    break;
                case "FixImage":
                    // Each FixImage resets every fix_ field to fixed defaults instead of
                    // inheriting them: time 1, delay 0, alpha 1 read as an integer, colour white.
                    stage.effect.fix_enable = true;
                    stage.effect.fix_image = valueSetter(string.Empty, "file", _attrs);
                    stage.effect.fix_mask = valueSetter(string.Empty, "mask", _attrs);
                    stage.effect.fix_type = valueSetter(0, "type", _attrs);
                    stage.effect.fix_time = valueSetter(1f, "time", _attrs);
                    stage.effect.fix_delay = valueSetter(0f, "delay", _attrs);
                    stage.effect.fix_alpha = valueSetter(1, "alpha", _attrs);
                    stage.effect.fix_color = valueSetterColorA(ColorSerializer.white, "color", _attrs);

                    break;
                case "FaceImage":
                    // Marks the face image as shown and updates only the face attributes that are
                    // present.
                    stage.window.faceimage_enable = true;
                    stage.window.face.image = valueSetter(stage.window.face.image, "file", _attrs);
                    stage.window.face.addimage[0] = valueSetter(stage.window.face.addimage[0], "add0", _attrs);
                    stage.window.face.addimage[1] = valueSetter(stage.window.face.addimage[1], "add1", _attrs);
                    stage.window.face.transform.position = valueSetterVecA(stage.window.face.transform.position, "pos", _attrs,0f);
                    stage.window.face.transform.rotation = valueSetterVecA(stage.window.face.transform.rotation, "rot", _attrs,0f);
                    stage.window.face.transform.scale = valueSetterVecA(stage.window.face.transform.scale, "scale", _attrs,0f);
                    stage.window.face.pivot = valueSetterVec2dA(stage.window.face.pivot, "pivot", _attrs);
                    break;
                case "Window":
                {
                    // enable goes through bool.Parse, so Window enable="true" shows a window that
                    // the per-cut reset turned off, even in a cut without main text.
                    var _defaultstring = valueSetter(string.Empty, "default", _attrs);
                    if (string.IsNullOrEmpty(_defaultstring))
                    {
                        stage.window.windowimage = valueSetter(stage.window.windowimage, "file",
                            _attrs);
                        stage.window_enable = valueSetter(stage.window_enable, "enable", _attrs);
                    }
                    else
                    {
                        stage.window.windowimage = valueSetter(stage.window.windowimage, "file",
                            _attrs);
                        stage.window_enable = valueSetter(stage.window_enable, "enable", _attrs);
                    }

                    break;
                }

                case "WindowImage":
                    stage.window.windowimage = valueSetter(stage.window.windowimage, "file", _attrs);
                    break;
                case "WindowEnable":
                    stage.window_enable = valueSetter(stage.window_enable, "enable", _attrs);
                    break;
                case "Name":
                    // Name overwrites the speaker name with the inner text even when that is
                    // empty; only a non-empty value marks isname.
                    stage.window.name = _innertext;
                    if (!string.IsNullOrEmpty(stage.window.name))
                        isname = true;

                    break;
                case "Tag":
                    stage.window.tag = _innertext;
                    break;
                case "Text":
                {
                    // index above 0 writes an extra line into texts[index]; index 0 or missing
                    // sets the main line along with speaker, voice, window and face settings.
                    // index must fall within the texts array, which execParsing treats as five
                    // slots.
                    var test = valueSetter(0, "index", _attrs);
                    if (test > 0)
                    {
                        _str = _innertext;
                        if (!string.IsNullOrEmpty(_str))
                        {
                            _str = nd.InnerText;
                            // Only trailing commas and semicolons are removed, not white space.
                            // Example: "Hi;;" becomes "Hi", but "Hi;" followed by a newline is
                            // left as it is.
                            _str = _str.TrimEnd(_splitStr);
                            stage.window.texts[test] = _str;
                        }
                    }
                    else
                    {
                        // name, char, voice and channel are reset to defaults on every main Text,
                        // so they do not inherit from the base cut; channel defaults to -1.
                        stage.window.name = valueSetter(string.Empty, "name", _attrs);
                        stage.window.tag = valueSetter(string.Empty, "char", _attrs);
                        // Only a non-empty char attribute marks isname here. A name given without
                        // char is cleared later by execParsing unless a Name element in this cut
                        // set isname.
                        if (!string.IsNullOrEmpty(stage.window.tag))
                            isname = true;

                        stage.audio.voice.file = valueSetter(string.Empty, "voice", _attrs);
                        stage.audio.voice.channel = valueSetter(-1, "channel", _attrs);
                        // Window image and face fields keep inherited values when their attributes
                        // are absent.
                        stage.window.windowimage = valueSetter(stage.window.windowimage, "window", _attrs);
                        stage.window.face.image = valueSetter(stage.window.face.image, "facefile", _attrs);
                        stage.window.face.addimage[0] = valueSetter(stage.window.face.addimage[0],"faceadd0", _attrs);
                        stage.window.face.addimage[1] = valueSetter(stage.window.face.addimage[1],"faceadd1", _attrs);
                        // The face is turned on when any face layer is named, but never turned off
                        // here.
                        if (!string.IsNullOrEmpty(stage.window.face.image) || !string.IsNullOrEmpty(stage.window.face.addimage[0]) ||!string.IsNullOrEmpty(stage.window.face.addimage[1]))
                            stage.window.faceimage_enable = true;
                        stage.window.face.transform.position =
                            valueSetterVecA(stage.window.face.transform.position, "facepos", _attrs,0f);
                        stage.window.face.transform.rotation =
                            valueSetterVecA(stage.window.face.transform.rotation, "facerot", _attrs,0f);
                        stage.window.face.transform.scale = valueSetterVecA(stage.window.face.transform.scale,
                                                                "facescale", _attrs,0f);
                        stage.window.face.pivot = valueSetterVec2dA(stage.window.face.pivot, "facepivot", _attrs);
                        _str = _innertext;
                        if (!string.IsNullOrEmpty(_str))
                        {
                            // Non-empty main text shows the window and sets istext.
                            stage.window_enable = true;
                            _str = nd.InnerText;
                            _str = _str.TrimEnd(_splitStr);
                            istext = true;
                            stage.window.texts[0] = _str;
                        }

                        stage.window.option = valueSetter(string.Empty, "option", _attrs);

                        for (var _i = 1; _i < 5; _i++)
                            stage.window.texts[_i] = string.Empty;
                    }

                    break;
                }

                case "String0":
                    _str = _innertext;
                    if (!string.IsNullOrEmpty(_str))
                    {
                        // String slots trim white space first, then commas and semicolons.
                        // Example: "Hi;" followed by a newline becomes "Hi". Empty inner text
                        // leaves the slot unchanged.
                        _str = nd.InnerText.TrimEnd();
                        _str = _str.TrimEnd(_splitStr);
                        stage.window.str[0] = _str;
                    }

                    break;
                case "String1":
                    _str = _innertext;
                    if (!string.IsNullOrEmpty(_str))
                    {
                        _str = nd.InnerText.TrimEnd();
                        _str = _str.TrimEnd(_splitStr);
                        stage.window.str[1] = _str;
                    }

                    break;
                case "String2":
                    _str = _innertext;
                    if (!string.IsNullOrEmpty(_str))
                    {
                        _str = nd.InnerText.TrimEnd();
                        _str = _str.TrimEnd(_splitStr);
                        stage.window.str[2] = _str;
                    }

                    break;
                case "Trans":
                    // Trans turns the transition on; mask, time and type keep their previous
                    // values when absent.
                    stage.effect.transfx_enabled = true;
                    stage.effect.transfx_mask = valueSetter(stage.effect.transfx_mask, "mask", _attrs);
                    stage.effect.transfx_time = valueSetter(stage.effect.transfx_time, "time", _attrs);
                    stage.effect.transfx_type = valueSetter(stage.effect.transfx_type, "type", _attrs);
                    break;
                case "TransTime":
                    stage.effect.transfx_time = valueSetter(stage.effect.transfx_time, "time", _attrs);
                    break;
                case "TransImage":
                    stage.effect.fixeffect = valueSetter(stage.effect.fixeffect, "file", _attrs);
                    break;
                case "Effects":
                {
                    var test = valueSetter(string.Empty, "default", nd);
                    if (string.IsNullOrEmpty(test))
                    {
                        // Each fixdis field changes only when its attribute is present. pos, rot
                        // and scale use the plain vector parser with no offset, so a scale whose z
                        // is 0 is stored as given.
                        stage.effect.fixdis_enabled =
                            valueSetter(stage.effect.fixdis_enabled, "enable", _attrs);
                        stage.effect.fixdis_type =
                            valueSetter(stage.effect.fixdis_type, "type", _attrs);
                        stage.effect.fixdis_time =
                            valueSetter(stage.effect.fixdis_time, "time", _attrs);
                        stage.effect.fixdis_speed =
                            valueSetter(stage.effect.fixdis_speed, "speed", _attrs);
                        stage.effect.fixdis_trans.position =
                            valueSetterVecA(stage.effect.fixdis_trans.position, "pos", _attrs,0f);
                        stage.effect.fixdis_trans.rotation =
                            valueSetterVecA(stage.effect.fixdis_trans.rotation, "rot", _attrs,0f);
                        stage.effect.fixdis_trans.scale =
                            valueSetterVecA(stage.effect.fixdis_trans.scale, "scale", _attrs,0f);
                        stage.effect.fixdis_color = valueSetterColorA(stage.effect.fixdis_color, "color", _attrs);
                    }
                    else
                    {
                        stage.effect.fixdis_enabled =
                            valueSetter(stage.effect.fixdis_enabled, "enable", _attrs);
                        stage.effect.fixdis_type =
                            valueSetter(stage.effect.fixdis_type, "type", _attrs);
                        stage.effect.fixdis_time =
                            valueSetter(stage.effect.fixdis_time, "time", _attrs);
                        stage.effect.fixdis_speed =
                            valueSetter(stage.effect.fixdis_speed, "speed", _attrs);
                        stage.effect.fixdis_trans.position =
                            valueSetterVecA(stage.effect.fixdis_trans.position, "pos", _attrs,0f);
                        stage.effect.fixdis_trans.rotation =
                            valueSetterVecA(stage.effect.fixdis_trans.rotation, "rot", _attrs,0f);
                        stage.effect.fixdis_trans.scale =
                            valueSetterVecA(stage.effect.fixdis_trans.scale, "scale", _attrs,0f);
                        stage.effect.fixdis_color = valueSetterColorA(stage.effect.fixdis_color, "color", _attrs);
                    }

                    break;
                }

                case "Particles":
                {
                    var test = valueSetter(string.Empty, "default", nd);
                    if (string.IsNullOrEmpty(test))
                    {
                        // enable, type and time override only when present.
                        stage.effect.particle_enabled =
                            valueSetter(stage.effect.particle_enabled, "enable", _attrs);
                        stage.effect.particle_type =
                            valueSetter(stage.effect.particle_type, "type", _attrs);
                        stage.effect.particle_time =
                            valueSetter(stage.effect.particle_time, "time", _attrs);
                    }
                    else
                    {
                        stage.effect.particle_enabled =
                            valueSetter(stage.effect.particle_enabled, "enable", _attrs);
                        stage.effect.particle_type =
                            valueSetter(stage.effect.particle_type, "type", _attrs);
                        stage.effect.particle_time =
                            valueSetter(stage.effect.particle_time, "time", _attrs);
                    }

                    break;
                }

                // Label, jump and option names come from each element's name attribute and keep
                // prior values when it is absent.
                case "LabelName":
                    stage.labelname = valueSetter(stage.labelname, "name", _attrs);
                    break;
                case "JumpLabel":
                    stage.jumplabel = valueSetter(stage.jumplabel, "name", _attrs);
                    break;
                case "JumpFile":
                    stage.jumpfile = valueSetter(stage.jumpfile, "name", _attrs);
                    break;
                case "JumpOption":
                    stage.jumpOtption = valueSetter(stage.jumpOtption, "name", _attrs);
                    break;

                case "PreEventTxt":
                    // The option list is the inner text split on commas with no trimming, so "a,
                    // b" yields "a" and " b". An event given this way never expects a return
                    // value.
                    stage.preEvent.func = valueSetter(stage.preEvent.func, "func", _attrs);
                    if (!string.IsNullOrEmpty(nd.InnerText))
                        stage.preEvent.option = new List<string>(nd.InnerText.Split(','));
                    stage.preEvent.returnType = false;
                    break;

                case "PreEvent":
                    stage.preEvent.func = valueSetter(stage.preEvent.func, "func", _attrs);
                    // arg becomes the option list; when it is absent the existing list is kept.
                    _defaultData = valueSetter(string.Empty, "arg", nd);
                    if (!string.IsNullOrEmpty(_defaultData))
                        stage.preEvent.option = new List<string>(_defaultData.Split(','));
                    _defaultData = valueSetter(string.Empty, "label", nd);
                    // A label list switches the event to returning a result and reads test;
                    // without it returnType is false and test is not read.
                    if (!string.IsNullOrEmpty(_defaultData))
                    {
                        stage.preEvent.returnType = true;
                        stage.preEvent.label = new List<string>(_defaultData.Split(','));
                        stage.preEvent.testMode =
                            valueSetter(stage.preEvent.testMode, "test", _attrs);
                    }
                    else
                    {
                        stage.preEvent.returnType = false;
                    }

                    break;
                case "SelectEvent":
                    // Shares preEvent with PreEvent and PreEventTxt, so the last of these elements
                    // in a cut decides the function and its return mode.
                    stage.preEvent.func = valueSetter(stage.preEvent.func, "func", _attrs);
                    _defaultData = valueSetter(string.Empty, "arg", _attrs);
                    if (!string.IsNullOrEmpty(_defaultData))
                        stage.preEvent.option = new List<string>(_defaultData.Split(','));
                    stage.preEvent.returnType = false;
                    stage.preEvent.testMode = valueSetter(stage.preEvent.testMode, "test", _attrs);
                    break;
                case "PreWait":
                    stage.preWait = valueSetter(stage.preWait, "time", _attrs);
                    break;
                case "PostWait":
                    stage.postWait = valueSetter(stage.postWait, "time", _attrs);
                    break;

                case "AudioStop":
                    // Clears bgm, atoms and back voice and sets both stop flags.
                    stage.audio.bgm.Clear();
                    stage.audio.atoms.Clear();
                    stage.audio.voiceback.Clear();
                    stage.audio.soundstop = true;
                    stage.audio.voicestop = true;
                    break;
                case "AudioStopWoBgm":
                    // Same as AudioStop except that bgm is left as it is.
                    stage.audio.atoms.Clear();
                    stage.audio.voiceback.Clear();
                    stage.audio.soundstop = true;
                    stage.audio.voicestop = true;
                    break;
                case "Bgm":
                    // restor resets to false and delay to 0 on every Bgm, while file keeps its
                    // previous value when absent.
                    stage.audio.bgm.file = valueSetter(stage.audio.bgm.file, "file", _attrs);
                    stage.audio.bgm.restor = valueSetter(false, "restor", _attrs);
                    stage.audio.bgm.delay = 0.0f;
                    break;
                case "BgmStop":
                    // The time attribute is written after the Clear call, so it survives as the
                    // bgm delay.
                    stage.audio.bgm.Clear();
                    stage.audio.bgm.delay = valueSetter(0.0f, "time", _attrs);
                    break;

                case "Sound_0":
                    // The digit in Sound_N is not used; every Sound element appends its own entry
                    // in document order, with file and delay taken from attributes.
                    SetSoundData(stage.audio.sound, _attrs);
                    break;
                case "Sound_1":
                    SetSoundData(stage.audio.sound, _attrs);
                    break;
                case "Sound_2":
                    SetSoundData(stage.audio.sound, _attrs);
                    break;
                case "Sound_3":
                    SetSoundData(stage.audio.sound, _attrs);
                    break;
                case "Sound_4":
                    SetSoundData(stage.audio.sound, _attrs);
                    break;

                case "SoundStop":
                    stage.audio.soundstop = true;
                    break;
                case "SystemSound":
                    stage.audio.systemsound.file = valueSetter(stage.audio.systemsound.file, "file", _attrs);
                    break;
                case "Atoms":
                    stage.audio.atoms.file = valueSetter(stage.audio.atoms.file, "file", _attrs);
                    break;
                case "AtomsStop":
                    stage.audio.atoms.Clear();
                    break;
                case "Voice":
                    stage.audio.voice.file = valueSetter(stage.audio.voice.file, "file", _attrs);
                    stage.audio.voice.tag = valueSetter(stage.audio.voice.tag, "name", _attrs);
                    stage.audio.voice.channel = valueSetter(stage.audio.voice.channel, "channel", _attrs);
                    break;
                case "VoiceStop":
                    stage.audio.voicestop = true;
                    break;
                case "BackVoice":
                    stage.audio.voiceback.file = valueSetter(stage.audio.voiceback.file, "file", _attrs);
                    stage.audio.voiceback.tag = valueSetter(stage.audio.voiceback.tag, "name", _attrs);
                    break;
                case "BackVoiceStop":
                    stage.audio.voiceback.Clear();
                    break;

                case "CameraFxEnable":
                    // Camera effect switches update only the attributes present; a CameraFxReset
                    // placed before them starts the set from its reset state.
                    stage.effect.cam_efx.enable = valueSetter(stage.effect.cam_efx.enable, "enable", _attrs);
                    break;
                case "CameraFxReset":
                    stage.effect.cam_efx.Reset();
                    break;
                case "Camfx_blur":
                    stage.effect.cam_efx.blur.enable = valueSetter(stage.effect.cam_efx.blur.enable, "enable", _attrs);
                    stage.effect.cam_efx.blur.value0 = valueSetter(stage.effect.cam_efx.blur.value0, "value0", _attrs);
                    break;
                case "Camfx_gray":
                    stage.effect.cam_efx.gray.enable = valueSetter(stage.effect.cam_efx.gray.enable, "enable", _attrs);
                    stage.effect.cam_efx.gray.value0 = valueSetter(stage.effect.cam_efx.gray.value0, "value0", _attrs);
                    break;
                case "Camfx_sepia":
                    stage.effect.cam_efx.sepia.enable = valueSetter(stage.effect.cam_efx.sepia.enable, "enable", _attrs);
                    break;
                case "Camfx_nega":
                    stage.effect.cam_efx.nega.enable = valueSetter(stage.effect.cam_efx.nega.enable, "enable", _attrs);
                    break;
                case "Camfx_glow":
                    stage.effect.cam_efx.glow.enable = valueSetter(stage.effect.cam_efx.glow.enable, "enable", _attrs);
                    stage.effect.cam_efx.glow.value0 = valueSetter(stage.effect.cam_efx.glow.value0, "value0", _attrs);
                    break;
                case "Camfx_sunshafts":
                    stage.effect.cam_efx.sunshafts.enable = valueSetter(stage.effect.cam_efx.sunshafts.enable,
                                                              "enable", _attrs);
                    stage.effect.cam_efx.sunshafts.value0 = valueSetter(stage.effect.cam_efx.sunshafts.value0,
                                                              "value0", _attrs);
                    stage.effect.cam_efx.sunshafts.value1 = valueSetter(stage.effect.cam_efx.sunshafts.value1,
                                                              "value1", _attrs);
                    break;

                case "FaceFxEnable":
                    // Face effect elements follow the same rules as the camera effects, on the
                    // window's faceeffect set.
                    stage.window.faceeffect.enable = valueSetter(stage.window.faceeffect.enable, "enable", _attrs);
                    break;
                case "FaceFxCaneraSync":
                    stage.window.faceeffect.sync =
                        valueSetter(stage.window.faceeffect.sync, "enable",
                            _attrs);
                    break;
                case "FaceFxReset":
                    stage.window.faceeffect.Reset();
                    break;
                case "Facefx_blur":
                    stage.window.faceeffect.blur.enable =
                        valueSetter(stage.window.faceeffect.blur.enable, "enable", _attrs);
                    stage.window.faceeffect.blur.value0 =
                        valueSetter(stage.window.faceeffect.blur.value0, "value0", _attrs);
                    break;
                case "Facefx_gray":
                    stage.window.faceeffect.gray.enable =
                        valueSetter(stage.window.faceeffect.gray.enable, "enable", _attrs);
                    stage.window.faceeffect.gray.value0 =
                        valueSetter(stage.window.faceeffect.gray.value0, "value0", _attrs);
                    break;
                case "Facefx_sepia":
                    stage.window.faceeffect.sepia.enable =
                        valueSetter(stage.window.faceeffect.sepia.enable, "enable", _attrs);
                    break;
                case "Facefx_nega":
                    stage.window.faceeffect.nega.enable =
                        valueSetter(stage.window.faceeffect.nega.enable, "enable", _attrs);
                    break;


                // Choices are appended in document order with the id taken from the element name,
                // so Select_1 placed before Select_0 is stored first. Only ids 0 to 6 are handled.
                case "Select_0":
                    stage.select.Add(valueSetterSelecter(_attrs, nd, 0));
                    break;
                case "Select_1":
                    stage.select.Add(valueSetterSelecter(_attrs, nd, 1));
                    break;
                case "Select_2":
                    stage.select.Add(valueSetterSelecter(_attrs, nd, 2));
                    break;
                case "Select_3":
                    stage.select.Add(valueSetterSelecter(_attrs, nd, 3));
                    break;
                case "Select_4":
                    stage.select.Add(valueSetterSelecter(_attrs, nd, 4));
                    break;
                case "Select_5":
                    stage.select.Add(valueSetterSelecter(_attrs, nd, 5));
                    break;
                case "Select_6":
                    stage.select.Add(valueSetterSelecter(_attrs, nd, 6));
                    break;
            }
        }

        /// <summary>
        /// Find-or-create by id: -1 returns null; otherwise it returns the existing entry, or a new
        /// one appended with no pivot set, unlike SetViewImageData. Example: moving sprite 4 before
        /// any Sprite_4 creates an empty entry 4 that a later Sprite_4 then fills.
        /// </summary>
        public ViewImageData searchViewImageData(List<ViewImageData> d, int n)
        {
            if (n == -1)
                return null;
            var _temp = d.Find(a => a.id == n);
            if (_temp == null)
            {
                _temp = new ViewImageData();
                _temp.id = n;
                d.Add(_temp);
            }

            return _temp;
        }

        /// <summary>
        /// Removes the first entry with id n. Ids stay unique while the list is filled only through
        /// these helpers, since each one searches before adding.
        /// </summary>
        public void ClearViewImageData(List<ViewImageData> d, int n)
        {
            var _temp = d.Find(a => a.id == n);
            if (_temp != null)
                d.Remove(_temp);
        }

        /// <summary>
        /// Creates the entry with the given pivot when id n is missing. When it exists and init is
        /// given, init="new" replaces it in place with a fresh entry, and init="K" replaces it with
        /// a copy of entry K from the same list, given id n. The list position is kept either way.
        /// Attributes then apply to whichever entry results. Example: Sprite_2 init="5" file="b"
        /// copies sprite 5, gives it id 2 and sets its image to b.
        /// </summary>
        public void SetViewImageData(List<ViewImageData> d, XmlAttributeCollection nd, int n, float pw, float ph)
        {
            var _temp = d.Find(a => a.id == n);
            if (_temp == null)
            {
                _temp = new ViewImageData();
                _temp.pivot.x = pw;
                _temp.pivot.y = ph;
                _temp.id = n;
                d.Add(_temp);
            }
            else
            {
                // init is ignored when the entry did not exist yet.
                if (nd["init"] != null)
                {
                    var _pos = d.IndexOf(_temp);
                    var _innerTehse = nd["init"].Value;
                    if (_innerTehse == "new")
                    {
                        _temp = new ViewImageData();
                        _temp.pivot.x = pw;
                        _temp.pivot.y = ph;
                        _temp.id = n;
                    }
                    else
                    {
                        // K must parse as an integer; a non-numeric value throws and ends the
                        // parse.
                        var _oldSprite = d.Find(a => a.id == int.Parse(_innerTehse));
                        _temp = new ViewImageData(_oldSprite);
                        _temp.id = n;
                    }

                    d[_pos] = _temp;
                }
            }

            getAvgViewImageData(_temp, nd);
        }

        /// <summary>
        /// Each call adds a new entry; nothing is replaced.
        /// </summary>
        public void SetSoundData(List<ViewAudioData.ValueData> d, XmlAttributeCollection nd)
        {
            var _temp2 = new ViewAudioData.ValueData();
            _temp2.file = valueSetter(_temp2.file, "file", nd);
            _temp2.delay = valueSetter(_temp2.delay, "delay", nd);
            d.Add(_temp2);
        }

        /// <summary>
        /// A light is enabled only when it has a val attribute; without one it is switched off and
        /// its other fields are left as they were. Its position z gets the m_zero offset.
        /// </summary>
        public void getavgViewLightData(ViewLightData.ValueData d, XmlAttributeCollection nd)
        {
            if (nd["val"] == null)
            {
                d.enable = false;
                return;
            }

            d.enable = true;
            d.intensity = valueSetter(d.intensity, "val", nd);
            d.position = valueSetterVecA(d.position, "pos", nd, m_zero);
            d.color = valueSetterColorA(d.color, "color", nd);
            d.rotation = valueSetterVecA(d.rotation, "rot", nd, 0f);
            d.range = valueSetter(d.range, "range", nd);
            d.angle = valueSetter(d.angle, "angle", nd);
        }

        /// <summary>
        /// Returns a fixed 20-slot array: shorter input is padded with null and longer input is cut
        /// off. Example: three strings fill slots 0 to 2, and slots 3 to 19 are null.
        /// </summary>
        public string[] getDataStringArray(string[] t)
        {
            var _temp = new string[20];
            for (var _i = 0; _i < 20; _i++)
                if (_i < t.Length)
                    _temp[_i] = t[_i];
                else
                    _temp[_i] = null;
            return _temp;
        }

        /// <summary>
        /// True for any non-empty text other than the literal null or *.
        /// </summary>
        private bool checkSplitText(string s)
        {
            return !string.IsNullOrEmpty(s) && s != "null" && s != "*";
        }

        /// <summary>
        /// Parses "XxY": for example "0.5x1" gives (0.5, 1). At least two components are needed,
        /// and any extra ones are ignored.
        /// </summary>
        public Vector2Serialize valueSetterVec2dA(Vector2Serialize d, string tg, XmlAttributeCollection nd)
        {
            var _temp = new Vector2Serialize(d);
            if (nd[tg] != null && !string.IsNullOrEmpty(nd[tg].Value))
            {
                var _val = getXparse(nd[tg].Value);
                _temp.x = _val[0];
                _temp.y = _val[1];
            }

            return _temp;
        }

        /// <summary>
        /// Parses "XxYxZ" and adds x to z only. Example: "10x20x5" with x = 0 gives (10, 20, 5),
        /// while sprite positions pass m_zero, so their stored z is 5 plus that offset. Three
        /// components are needed.
        /// </summary>
        public Vector3Serialize valueSetterVecA(Vector3Serialize d, string tg, XmlAttributeCollection nd, float x)
        {
            var _temp = new Vector3Serialize(d);
            if (nd[tg] != null && !string.IsNullOrEmpty(nd[tg].Value))
            {
                var _val = getXparse(nd[tg].Value);
                _temp.x = _val[0];
                _temp.y = _val[1];
                _temp.z = _val[2] + x;
            }

            return _temp;
        }

        /// <summary>
        /// When the third component is exactly 0, the scale is computed from depth z: height =
        /// 2·z·tan(20°), width = height·16/9, x = width/1280, y = height/720, z = 1, and only the
        /// signs of the given x and y are used. Example: z = 10 gives height ≈ 7.279 and x = y ≈
        /// 0.01011, so "-1x1x0" becomes (-0.01011, 0.01011, 1). A non-zero third component copies
        /// all three values.
        /// </summary>
        public Vector3Serialize valueSetterVecScaleA(Vector3Serialize d, string tg, XmlAttributeCollection nd,
                                                     float z)
        {
            var _temp = new Vector3Serialize(d);
            if (nd[tg] != null && !string.IsNullOrEmpty(nd[tg].Value))
            {
                var _val = getXparse(nd[tg].Value);
                if (_val[2] == 0)
                {
                    var _hScale = 2f * z * Mathf.Tan(20f * Mathf.PI / 180f);
                    var _wScale = _hScale * (16f / 9f);
                    _temp.x = _wScale / 1280f;
                    _temp.y = _hScale / 720f;
                    _temp.z = 1f;

                    if (_val[0] < 0)
                        _temp.x *= -1;

                    if (_val[1] < 0)
                        _temp.y *= -1;
                }
                else
                {
                    _temp.x = _val[0];
                    _temp.y = _val[1];
                    _temp.z = _val[2];
                }
            }

            return _temp;
        }

        /// <summary>
        /// Parses "RxGxB" or "RxGxBxA", with alpha 1 when only three components are given. Example:
        /// "1x0.5x0" gives (1, 0.5, 0, 1).
        /// </summary>
        public ColorSerializer valueSetterColorA(ColorSerializer d, string tg, XmlAttributeCollection nd)
        {
            var _temp = new ColorSerializer(d);
            if (nd[tg] != null && !string.IsNullOrEmpty(nd[tg].Value))
            {
                var _val = getXparse(nd[tg].Value);
                _temp.r = _val[0];
                _temp.g = _val[1];
                _temp.b = _val[2];
                _temp.a = _val.Length <= 3 ? 1f : _val[3];
            }

            return _temp;
        }

        /// <summary>
        /// file is read directly rather than through valueSetter, so file="" clears the image and
        /// disables the sprite. enable is applied last and overrides the state implied by file.
        /// scale is read after pos because its zero-z rule uses the new position z, which already
        /// includes m_zero.
        /// </summary>
        public void getAvgViewImageData(ViewImageData d, XmlAttributeCollection nd)
        {
            if (nd["file"] != null)
            {
                d.image = nd["file"].Value;
                d.enable = !string.IsNullOrEmpty(d.image);
            }

            d.transform.position = valueSetterVecA(d.transform.position, "pos", nd, m_zero);
            d.transform.rotation = valueSetterVecA(d.transform.rotation, "rot", nd,0f);
            d.transform.scale = valueSetterVecScaleA(d.transform.scale, "scale", nd, d.transform.position.z);
            d.color = valueSetterColorA(d.color, "color", nd);
            d.bill = valueSetter(d.bill, "bill", nd);
            d.addimage[0] = valueSetter(d.addimage[0], "add0", nd);
            d.addimage[1] = valueSetter(d.addimage[1], "add1", nd);
            d.abs = valueSetter(d.abs, "abs", nd);
            d.pivot = valueSetterVec2dA(d.pivot, "pivot", nd);
            d.flip = valueSetter(d.flip, "flip", nd);
            d.tag = valueSetter(d.tag, "name", nd);
            d.enable = valueSetter(d.enable, "enable", nd);
        }

        /// <summary>
        /// Builds one move step and appends it to m. int names an easing from typeString, matched
        /// case-sensitively; Enum.Parse also accepts a numeric string, and an unparseable value
        /// falls back to 1 (easeOutQuad). Without int, moveMode keeps the default of a new
        /// ViewImageMoveData. The scale rule uses this step's pos z, so a step without pos uses the
        /// default z of a new step.
        /// </summary>
        public ViewImageData getAvgViewImageMoveData(ViewImageData m, XmlAttributeCollection nd, float ex)
        {
            var _temp = new ViewImageMoveData();
            if (nd["int"] != null)
            {
                var _revision = nd["int"].Value;
                try
                {
                    _temp.moveMode = (int)(typeString)Enum.Parse(typeof(typeString), _revision, false);
                }
                catch
                {
                    _temp.moveMode = 1;
                }
            }

            _temp.transform.position = valueSetterVecA(_temp.transform.position, "pos", nd, ex);
            _temp.transform.rotation = valueSetterVecA(_temp.transform.rotation, "rot", nd,0f);
            _temp.transform.scale = valueSetterVecScaleA(_temp.transform.scale, "scale", nd, _temp.transform.position.z);
            _temp.color = valueSetterColorA(_temp.color, "color", nd);
            _temp.moveTime = valueSetter(_temp.moveTime, "time", nd);
            _temp.moveDelay = valueSetter(_temp.moveDelay, "delay", nd);
            _temp.moveLoop = valueSetter(_temp.moveLoop, "loop", nd);
            _temp.moveNext = valueSetter(_temp.moveNext, "next", nd);
            m.moveData.Add(_temp);
            return m;
        }

        /// <summary>
        /// Splits on lowercase x and parses each part with the invariant culture; null or empty
        /// input returns null. Example: "0.5x-1x2" gives [0.5, -1, 2], while "1xx2" yields an empty
        /// part that throws FormatException, as does "1X2".
        /// </summary>
        public float[] getXparse(string s)
        {
            if (!string.IsNullOrEmpty(s))
            {
                var _strs = s.Split('x');
                var _temp = new float[_strs.Length];
                for (var _i = 0; _i < _strs.Length; _i++)
                    _temp[_i] = float.Parse(_strs[_i], CultureInfo.InvariantCulture);
                return _temp;
            }

            return null;
        }
    }
}
