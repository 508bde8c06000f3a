/*
 * Declares eight internal hotfix classes, each marked with DatabaseHotfix carrying a distinct
 * number and a string. Every Apply override passes its connection straight to
 * ApplicationHotfix.Apply and adds nothing, so all behaviour comes from the base class.
 */
using Zendavio.Common.Data;
namespace Zendavio.SQL.Calroren
{
	/// <summary>
	/// The numbers rise from 2015 to 2035 with gaps, and each one differs from the others in this
	/// file.
	/// </summary>
	[DatabaseHotfix(2015,"20070724PK")]
	internal class Hotfix_2015 : ApplicationHotfix
	{
		public override void Apply(DBConnection aDBConnection)
		{
			// Dropping this base call would leave the override doing nothing with the connection.
			base.Apply (aDBConnection);
		}
	}

	[DatabaseHotfix(2016,"20070726PK")]
	internal class Hotfix_2016 : ApplicationHotfix
	{
		public override void Apply(DBConnection aDBConnection)
		{
			base.Apply (aDBConnection);
		}
	}

	[DatabaseHotfix(2018,"20070730PK")]
	internal class Hotfix_2018 : ApplicationHotfix
	{
		public override void Apply(DBConnection aDBConnection)
		{
			base.Apply (aDBConnection);
		}
	}

	[DatabaseHotfix(2019,"20070801PK")]
	internal class Hotfix_2019 : ApplicationHotfix
	{
		public override void Apply(DBConnection aDBConnection)
		{
			base.Apply (aDBConnection);
		}
	}

	[DatabaseHotfix(2022,"20070828PK")]
	internal class Hotfix_2022 : ApplicationHotfix
	{
		public override void Apply(DBConnection aDBConnection)
		{
			base.Apply (aDBConnection);
		}
	}

	[DatabaseHotfix(2026,"20070910PK")]
	internal class Hotfix_2026 : ApplicationHotfix
	{
		public override void Apply(DBConnection aDBConnection)
		{
			base.Apply (aDBConnection);
		}
	}

	[DatabaseHotfix(2028,"20070916PK")]
	internal class Hotfix_2028 : ApplicationHotfix
	{
		public override void Apply(DBConnection aDBConnection)
		{
			base.Apply (aDBConnection);
		}
	}

	[DatabaseHotfix(2035,"20071024PK")]
	internal class Hotfix_2035 : ApplicationHotfix
	{
		public override void Apply(DBConnection aDBConnection)
		{
			// Same pass-through as the other seven classes.
			base.Apply (aDBConnection);
		}
	}

}
