/*
 * Holds per-instance working state as plain fields, with no methods or logic of its own. The
 * fields are Int32 values, Boolean flags, many List<int> buffers, a group of AbilityBase holders,
 * one AbilityData holder, a nested command value and a single List<string>. Every field except
 * statusId is marked IgnoreDataMember, so a serializer that honors that attribute, such as
 * DataContractSerializer, leaves them out. After such a round trip they keep default values until
 * code sets them again. No field has an initializer, so each list starts as null, each Int32 as 0
 * and each Boolean as false until assigned.
 */
namespace DataSet
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    public partial class BattleSkillWork : DataSetBase
    {
        /// <summary>
        /// Typed AbilityData, while the ten status holders further down are typed AbilityBase, so a
        /// value cannot be moved between this field and those without a type match.
        /// </summary>
        [IgnoreDataMember]
        private AbilityData _permanentStatus;
        /// <summary>
        /// Starts at 0 until assigned. As an Int32 it wraps in an unchecked context, so
        /// incrementing past 2,147,483,647 gives -2,147,483,648.
        /// </summary>
        [IgnoreDataMember]
        private System.Int32 _shiftCount;
        /// <summary>
        /// The _Calc lists in this first block are grouped by name prefix: D001 to D004, a single
        /// P010, then X001 to X006. Each is an independent List&lt;int&gt; that starts null, and
        /// nothing ties their lengths together. Code that indexes several of them in step needs its
        /// own null and length checks.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcD001;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcD002;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcD003;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcD004;
        /// <summary>
        /// P010 is the only P-prefixed list, and its number does not start at 001 the way the other
        /// groups do.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcP010;
        /// <summary>
        /// The X group runs from 001 to 006 without gaps, the same shape as the D group's 001 to
        /// 004.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcX001;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcX002;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcX003;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcX004;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcX005;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcX006;
        /// <summary>
        /// Ten separate AbilityBase fields follow. Their names split them into coefficient, buff
        /// and debuff slots, each with a Party counterpart, plus _statusParty, _statusRate and two
        /// AC coefficient slots.
        /// </summary>
        [IgnoreDataMember]
        private AbilityBase _statusCoeff;
        /// <summary>
        /// This field and _statusCoeffAC2 share the AC stem with the fifty _CalcAC lists below.
        /// Nothing in the declarations links them, so updating one does not update the others.
        /// </summary>
        [IgnoreDataMember]
        private AbilityBase _statusCoeffAC;
        [IgnoreDataMember]
        private AbilityBase _statusCoeffAC2;
        [IgnoreDataMember]
        private AbilityBase _statusBuff;
        [IgnoreDataMember]
        private AbilityBase _statusDebuff;
        /// <summary>
        /// The Party variants mirror _statusCoeff, _statusBuff and _statusDebuff by name. They are
        /// distinct fields, so code filling both sides must assign each one.
        /// </summary>
        [IgnoreDataMember]
        private AbilityBase _statusCoeffParty;
        [IgnoreDataMember]
        private AbilityBase _statusBuffParty;
        [IgnoreDataMember]
        private AbilityBase _statusDebuffParty;
        [IgnoreDataMember]
        private AbilityBase _statusParty;
        [IgnoreDataMember]
        private AbilityBase _statusRate;
        /// <summary>
        /// Protected rather than private, so subclasses of BattleSkillWork can read or replace this
        /// list directly. Changing its name or type affects them as well as this class.
        /// </summary>
        [IgnoreDataMember]
        protected System.Collections.Generic.List<System.Int32> _attribute1;
        /// <summary>
        /// Paired by name with _attribute1 and likewise protected. The two are separate lists with
        /// no enforced link between their lengths, and either may be null while the other is set.
        /// </summary>
        [IgnoreDataMember]
        protected System.Collections.Generic.List<System.Int32> _attribute2;
        /// <summary>
        /// Three Int32 critical values that all start at 0. Like every Int32 here, they wrap
        /// silently on overflow in an unchecked context: 2,000,000,000 + 200,000,000 becomes
        /// -2,094,967,296. Large sums therefore need a checked block or a long.
        /// </summary>
        [IgnoreDataMember]
        private System.Int32 _criticalExpect;
        [IgnoreDataMember]
        private System.Int32 _criticalDamageUP;
        [IgnoreDataMember]
        private System.Int32 _criticalMaxLimit;
        /// <summary>
        /// Scalar Int32 that starts at 0. It is separate from the _valAtkInitiative list below, so
        /// the two can disagree unless the code writing them keeps them matched.
        /// </summary>
        [IgnoreDataMember]
        private System.Int32 _initiative;
        [IgnoreDataMember]
        private System.Int32 _absorption;
        /// <summary>
        /// A single Int32, distinct from the _preDamage and _postDamage lists further down. Nothing
        /// in these declarations makes it a sum of those lists.
        /// </summary>
        [IgnoreDataMember]
        private System.Int32 _damages;
        /// <summary>
        /// A Boolean flag that is false until set. It shares its SE010 stem with _CalcSE010 and
        /// _switchSE010011.
        /// </summary>
        [IgnoreDataMember]
        private System.Boolean _flgSE010;
        /// <summary>
        /// Most _val lists come in Atk/Def pairs: Hit, Critical, Block, Resist, Damage, DamCut,
        /// Accuracy and Recovery. Initiative and Deadly exist only on the Atk side, and Hide exists
        /// only on the Def side. Code that walks the pairs generically must handle those three on
        /// their own.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valAtkInitiative;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valAtkHit;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valDefHit;
        /// <summary>
        /// An Atk-only list with no Def partner. The scalar _valDeadly further down has the same
        /// stem but is a single Int32, not a list.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valAtkDeadly;
        /// <summary>
        /// A Def-only list with no Atk counterpart in this declaration.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valDefHide;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valAtkCritical;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valDefCritical;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valAtkBlock;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valDefBlock;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valAtkResist;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valDefResist;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valAtkDamage;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valDefDamage;
        /// <summary>
        /// DamCut is a pair of its own, separate from the Damage pair above, so the two can hold
        /// different values for the same side.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valAtkDamCut;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valDefDamCut;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valAtkAccuracy;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valDefAccuracy;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valAtkRecovery;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _valDefRecovery;
        /// <summary>
        /// Four scalar Int32 values declared apart from the lists: _valDark, _valGap, _valDeadly
        /// and _resistVal. Each reads 0 before assignment, so code treating 0 as "unset" cannot
        /// tell that apart from a real 0.
        /// </summary>
        [IgnoreDataMember]
        private System.Int32 _valDark;
        [IgnoreDataMember]
        private System.Int32 _valGap;
        [IgnoreDataMember]
        private System.Int32 _valDeadly;
        /// <summary>
        /// A scalar Int32 separate from the _valAtkResist and _valDefResist lists above. Writing
        /// one does not change the others.
        /// </summary>
        [IgnoreDataMember]
        private System.Int32 _resistVal;
        [IgnoreDataMember]
        private System.Int32 _resSub;
        /// <summary>
        /// An Int32 with no initializer, so 0 is the value seen before assignment. Any branching on
        /// this field has to accept 0 as a possible input.
        /// </summary>
        [IgnoreDataMember]
        private System.Int32 _atkType;
        /// <summary>
        /// The add fields come as base and current pairs with mixed shapes. The exp base is one
        /// Int32 while _addExp is a list, gold is an Int32 on both sides, and resource is a list on
        /// both sides. Copying exp from base to current therefore cannot be a plain assignment.
        /// </summary>
        [IgnoreDataMember]
        private System.Int32 _addExpBase;
        [IgnoreDataMember]
        private System.Int32 _addGoldBase;
        /// <summary>
        /// This list is independent of _addResource: assigning one reference to the other makes
        /// both names point at the same list. Later edits then show through both names.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _addResourceBase;
        /// <summary>
        /// A List&lt;int&gt;, while its base _addExpBase is a single Int32. It starts null, so code
        /// adding to it has to create the list first.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _addExp;
        [IgnoreDataMember]
        private System.Int32 _addGold;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _addResource;
        /// <summary>
        /// Scalar totals whose names match the _CalcSC023 and _CalcSC024 lists below. They are
        /// separate fields, and nothing here keeps a total in step with its list.
        /// </summary>
        [IgnoreDataMember]
        private System.Int32 _CalcSC023PowerTotal;
        [IgnoreDataMember]
        private System.Int32 _CalcSC024PowerTotal;
        /// <summary>
        /// Six lists in pre/post form: one pre pair, then two numbered post pairs. Each pair holds
        /// one damage list and one recovery list. All start null and are unrelated in length.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _preDamage;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _preRecovery;
        /// <summary>
        /// Post stage 1 damage list. Its stage 2 counterpart is _postDamage2, and the matching
        /// recovery lists carry the same digit.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _postDamage1;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _postRecovery1;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _postDamage2;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _postRecovery2;
        /// <summary>
        /// A Boolean flag that is false until set. It shares its SC026 stem with the _CalcSC026
        /// list.
        /// </summary>
        [IgnoreDataMember]
        private System.Boolean _flgSC026;
        /// <summary>
        /// An Int32 rather than a Boolean, so it can hold more than two states. It reads 0 before
        /// assignment, and its stem matches both _flgSE010 and the SE010 and SE011 lists.
        /// </summary>
        [IgnoreDataMember]
        private System.Int32 _switchSE010011;
        /// <summary>
        /// A public field, so any code holding a BattleSkillWork can set it directly with no
        /// property or check in between. It still carries IgnoreDataMember, so data-contract
        /// serialization does not carry its value.
        /// </summary>
        [IgnoreDataMember]
        public System.Boolean _flgDelSkill;
        /// <summary>
        /// A public field typed with the nested BTLCommand type. Like _flgDelSkill, it has no
        /// property in front of it and is left out of data-contract serialization.
        /// </summary>
        [IgnoreDataMember]
        public BattleSkillWork.BTLCommand com;
        /// <summary>
        /// A-prefixed list groups follow, each numbered from 001 without gaps. AA has four lists,
        /// AB seventeen, AC fifty, AD twelve and AG three. None has an initializer, so every one
        /// starts null.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAA001;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAA002;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAA003;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAA004;
        /// <summary>
        /// AB001 to AB017. Like every list here, each is its own List&lt;int&gt;, so sharing one
        /// instance between two fields would make their contents move together.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB001;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB002;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB003;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB004;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB005;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB006;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB007;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB008;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB009;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB010;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB011;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB012;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB013;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB014;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB015;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB016;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAB017;
        /// <summary>
        /// AC001 to AC050 is the largest A group. It shares the AC stem with _statusCoeffAC and
        /// _statusCoeffAC2, but no declaration links them.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC001;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC002;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC003;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC004;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC005;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC006;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC007;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC008;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC009;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC010;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC011;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC012;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC013;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC014;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC015;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC016;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC017;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC018;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC019;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC020;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC021;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC022;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC023;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC024;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC025;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC026;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC027;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC028;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC029;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC030;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC031;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC032;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC033;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC034;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC035;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC036;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC037;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC038;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC039;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC040;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC041;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC042;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC043;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC044;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC045;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC046;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC047;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC048;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC049;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAC050;
        /// <summary>
        /// AD001 to AD012, twelve independent lists.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAD001;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAD002;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAD003;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAD004;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAD005;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAD006;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAD007;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAD008;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAD009;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAD010;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAD011;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAD012;
        /// <summary>
        /// AG001 to AG003 is the smallest A group. After it come the S groups.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAG001;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAG002;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcAG003;
        /// <summary>
        /// S-prefixed groups: SA has twenty-four lists, SB six, SC sixty-three, SE thirty-four and
        /// SF two. There is no SD group, so code that builds names or indexes by letter must skip
        /// from SC to SE.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA001;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA002;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA003;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA004;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA005;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA006;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA007;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA008;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA009;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA010;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA011;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA012;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA013;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA014;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA015;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA016;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA017;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA018;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA019;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA020;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA021;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA022;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA023;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSA024;
        /// <summary>
        /// SB001 to SB006, six lists.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSB001;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSB002;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSB003;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSB004;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSB005;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSB006;
        /// <summary>
        /// SC001 to SC063 is the longest run in the class, and three of its members have scalar
        /// companions elsewhere.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC001;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC002;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC003;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC004;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC005;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC006;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC007;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC008;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC009;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC010;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC011;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC012;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC013;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC014;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC015;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC016;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC017;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC018;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC019;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC020;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC021;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC022;
        /// <summary>
        /// Its name matches the scalar _CalcSC023PowerTotal. Replacing or clearing this list leaves
        /// that total unchanged.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC023;
        /// <summary>
        /// Its name matches the scalar _CalcSC024PowerTotal, and the same independence applies as
        /// for SC023.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC024;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC025;
        /// <summary>
        /// Its name matches the Boolean _flgSC026. The flag and the list are set separately.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC026;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC027;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC028;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC029;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC030;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC031;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC032;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC033;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC034;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC035;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC036;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC037;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC038;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC039;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC040;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC041;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC042;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC043;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC044;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC045;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC046;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC047;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC048;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC049;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC050;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC051;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC052;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC053;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC054;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC055;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC056;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC057;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC058;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC059;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC060;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC061;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC062;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSC063;
        /// <summary>
        /// SE001 to SE034, thirty-four lists.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE001;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE002;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE003;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE004;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE005;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE006;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE007;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE008;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE009;
        /// <summary>
        /// Shares the SE010 stem with _flgSE010 and _switchSE010011. The list, the flag and the
        /// switch are three unrelated fields as declared.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE010;
        /// <summary>
        /// Together with SE010, this list makes up the stem of _switchSE010011.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE011;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE012;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE013;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE014;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE015;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE016;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE017;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE018;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE019;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE020;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE021;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE022;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE023;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE024;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE025;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE026;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE027;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE028;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE029;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE030;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE031;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE032;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE033;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSE034;
        /// <summary>
        /// SF001 and SF002 close the S groups.
        /// </summary>
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSF001;
        [IgnoreDataMember]
        private System.Collections.Generic.List<System.Int32> _CalcSF002;
        /// <summary>
        /// A Boolean that is false until set, and the last field marked IgnoreDataMember.
        /// </summary>
        [IgnoreDataMember]
        private System.Boolean _turnEndSkillCheck;
        /// <summary>
        /// The only field here without IgnoreDataMember, and the only list of strings rather than
        /// Int32s. Like the other lists, it holds null until assigned.
        /// </summary>
        private System.Collections.Generic.List<System.String> statusId;
    }
}
