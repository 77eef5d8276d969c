/*
 * Presents a palette repository as IList<Palette> through explicit interface members, so the list
 * API is reachable only through the interface. Reads go by position in the repository's
 * PaletteNames, from name to palette. Inserts ignore the index and just register the palette.
 * RemoveAt shifts the index past the predefined palettes. Assigning through the indexer is not
 * supported.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class PaletteCollection : IList<Palette> {
		readonly PaletteRepository repository;
		public PaletteCollection(PaletteRepository repository) {
			this.repository = repository;
		}
		/// <summary>
		/// Exposes the repository through IPaletteRepository, used here only for PredefinedCount.
		/// </summary>
		DevExpress.XtraCharts.Native.IPaletteRepository PaletteRepository { get { return repository; } }
		#region IList<Palette> Members

		/// <summary>
		/// The index picks a name from PaletteNames, and the palette is then looked up by that
		/// name.
		/// </summary>
		Palette IList<Palette>.this[int index] { get { return repository[repository.PaletteNames[index]]; } set { throw new NotSupportedException(); } }

		int IList<Palette>.IndexOf(Palette item) { return repository.IndexOfValue(item); }

		/// <summary>
		/// The index is ignored; the palette goes wherever RegisterPalette places it.
		/// </summary>
		void IList<Palette>.Insert(int index, Palette item) { repository.RegisterPalette(item); }

		void IList<Palette>.RemoveAt(int index) {
			// List indices are shifted by the predefined count: with 10 predefined palettes, index
			// 12 removes repository entry 2.
			repository.RemoveAt(index - PaletteRepository.PredefinedCount);
		}

		#endregion
		#region ICollection<Palette> Members

		/// <summary>
		/// Count is the number of palette names.
		/// </summary>
		int ICollection<Palette>.Count { get { return repository.PaletteNames.Length; } }

		bool ICollection<Palette>.IsReadOnly { get { return repository.IsReadOnly; } }

		void ICollection<Palette>.Add(Palette item) { repository.RegisterPalette(item); }

		void ICollection<Palette>.Clear() { repository.Clear(); }

		bool ICollection<Palette>.Contains(Palette item) { return repository.ContainsValue(item); }

		void ICollection<Palette>.CopyTo(Palette[] array, int arrayIndex) { repository.CopyTo(array, arrayIndex); }

		bool ICollection<Palette>.Remove(Palette item) {
			int index = repository.IndexOfValue(item);
			// An item the repository does not contain returns false instead of throwing.
			if(index < 0) return false;
			repository.Remove(item);
			return true;
		}
		#endregion
		#region IEnumerable<Palette> Members

		IEnumerator<Palette> IEnumerable<Palette>.GetEnumerator() {
			foreach(Palette item in repository) {
				yield return item;
			}
		}

		#endregion
		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator() { return repository.GetEnumerator(); }

		#endregion
	}
}
