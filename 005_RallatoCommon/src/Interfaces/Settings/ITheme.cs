/*
 * A theme is a read-write name together with its EThemeType.
 */
using System;

namespace Rallato.Common.Interfaces.Settings
{
	public interface ITheme
	{
		String ThemeName{get;set;}
		EThemeType ThemeType{get; set;}
	}
}
