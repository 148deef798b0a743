/*
 * Marks classes that SkillListControl registers when it scans loaded assemblies by reflection.
 */
using System;

/// <summary>
/// SkillListControl用：クラスを取得できるようにカスタムアトリビュートを実装
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class SkillClassSetupAttribute : Attribute
{
    public SkillClassSetupAttribute() { }
}
