using System.Configuration;

namespace misc {
	// プログラムの設定の基底クラス。
	// Mono の LocalFileSettingsProvider は、変更されていない設定を Save() で空の値にして書くので、
	// 保存の前にすべての設定を変更済みにしておく。
	public abstract class SettingsBase : ApplicationSettingsBase
	{
		public override void Save()
		{
			foreach( SettingsProperty sp in Properties ){
				this[sp.Name] = this[sp.Name];
			}
			base.Save();
		}
	}
};//end namespace
