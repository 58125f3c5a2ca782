/*
 * A named option that carries a numeric value and an on/off setting, all changeable after
 * construction. ToString returns the name, so the option displays by name.
 */
namespace CaliberRMAddin.Util
{
	public class CommentContentOption
	{
		private string name;
		private long optionValue;
		private bool setting;

		public CommentContentOption(string Name, long Value, bool Setting)
		{
			name = Name;
			optionValue = Value;
			setting = Setting;
		}

		public override string ToString() { return name; }

		public string Name { get { return name; } set { name = value; } }
		public long OptionValue { get { return optionValue; } set { optionValue = value; } }
		public bool Setting { get { return setting; } set { setting = value; } }
	}
}
