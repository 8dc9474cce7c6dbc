/*
 * Holds four value-type records for card content. Each carries an Id, a display string, a sort
 * string, effect text and a Tag list. Waza and CharaElement add a Cost, SettiElement an Endurance,
 * and Waza also stores power figures.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows;
using Microsoft.Win32;
using DialogForWPF;
using System.Data.SQLite;

namespace Raldelio
{
	struct Element
	{
		public int Id { get; set; }
		public string DisplayStr { get; set; }
		public string SortStr { get; set; }
		public string Effect { get; set; }
		/// <summary>
		/// Because Element is a struct, a copy shares this same list reference, and a default
		/// Element leaves it null.
		/// </summary>
		public List<Tag> Tags {get;set;}
	}

	struct Waza
	{
		public int Id { get; set; }
		public string DisplayStr { get; set; }
		public string SortStr { get; set; }
		public int Mtype { get; set; }
		public int Power { get; set; }
		public int Cost { get; set; }
		/// <summary>
		/// BasePower is kept apart from Power, and nothing in this struct derives one from the
		/// other.
		/// </summary>
		public int BasePower { get; set; }
		public string Effect { get; set; }
		public List<Tag> Tags { get; set; }
	}

	struct SettiElement
	{
		public int Id { get; set; }
		public int Endurance { get; set; }
		public string DisplayStr { get; set; }
		public string SortStr { get; set; }
		public string Effect { get; set; }
		public List<Tag> Tags { get; set; }
	}

	struct CharaElement
	{
		public int Id { get; set; }
		public int Cost { get; set; }
		public string DisplayStr { get; set; }
		public string SortStr { get; set; }
		public string Effect { get; set; }
		public List<Tag> Tags { get; set; }
	}
}
