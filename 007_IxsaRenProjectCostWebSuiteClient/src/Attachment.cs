/*
 * Wraps a DataContracts.Attachment, either received as-is or built from a local file, and tracks
 * pending client-side changes to it as Added, Updated and Removed flags, which Status sums up.
 * Comment and Name edits write straight into the wrapped contract, and the implicit conversion
 * hands that contract back. Each flag change raises notifications through Observable, for the flag
 * and for Status. Identity rests on a key computed once in the constructor, so equality and
 * hashing stay fixed even after the name or comment is edited.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
	public class Attachment : Observable, IEquatable<Attachment>
	{
		/// <summary>
		/// Computed once from the contract's fields at construction; Equals and GetHashCode rely on
		/// it, so later Name or Comment edits do not change identity.
		/// </summary>
		private readonly string attachmentKey;
		private DataContracts.Attachment attachmentField;
		private FileInfo fileInfo;
		private string originalName;
		private bool addedField;
		private bool removedField;
		private bool updatedField;

		public Attachment(DataContracts.Attachment attachment)
		{
			if (attachment == null)
			{
				throw new ArgumentNullException("attachment");
			}

			this.attachmentField = attachment;
			this.attachmentKey = this.GetKey(attachment.TransactionNumber, attachment.Number, attachment.Size, attachment.Name, attachment.FileType);
		}

		/// <summary>
		/// Builds a new contract from the file: "report.pdf" gives Name "report" and FileType
		/// "pdf", Size is the file length cast to int, and the attachment starts flagged as Added.
		/// </summary>
		public Attachment(FileInfo fileInfo)
		{
			if (fileInfo == null)
			{
				throw new ArgumentNullException("fileInfo");
			}

			this.attachmentField = new DataContracts.Attachment();
			this.fileInfo = fileInfo;
			this.attachmentField.Name = Path.GetFileNameWithoutExtension(this.fileInfo.Name);
			this.attachmentField.Size = (int)this.fileInfo.Length;
			this.attachmentField.FileType = Path.GetExtension(this.fileInfo.Name).TrimStart('.');
			this.attachmentField.Comment = string.Empty;
			this.originalName = this.attachmentField.Name;
			this.attachmentKey = this.GetKey(this.attachmentField.TransactionNumber, this.attachmentField.Number, this.attachmentField.Size, this.originalName, this.attachmentField.FileType);
			this.Added = true;
		}

		public bool Added
		{
			get
			{
				return this.addedField;
			}

			private set
			{
				if (value != this.Added)
				{
					this.addedField = value;
					this.OnPropertyChanged("Added");
					this.OnPropertyChanged("Status");
				}
			}
		}

		public string Comment
		{
			get
			{
				return this.attachmentField.Comment;
			}

			set
			{
				if (value != this.Comment)
				{
					// Null is stored as an empty string and other values are stored trimmed; the
					// comparison above uses the untrimmed value.
					this.attachmentField.Comment = value == null ? string.Empty : value.Trim();
					this.Updated = true;
					this.OnPropertyChanged("Comment");
				}
			}
		}

		public FileInfo FileInfo
		{
			get
			{
				return this.fileInfo;
			}
		}

		public string FileType
		{
			get
			{
				return this.attachmentField.FileType;
			}
		}

		public string Name
		{
			get
			{
				return this.attachmentField.Name;
			}

			set
			{
				// For input "report.pdf" with FileType "pdf", stripping leaves "report.pdf", and
				// the matching ".pdf" suffix is then removed, compared case-insensitively, leaving
				// "report".
				var trimmedValue = StripInvalidCharacters(value);
				var trimmedFileType = string.Format(".{0}", this.FileType.Trim());
				if (trimmedValue.EndsWith(trimmedFileType, StringComparison.OrdinalIgnoreCase))
				{
					int n = trimmedValue.LastIndexOf(trimmedFileType, StringComparison.OrdinalIgnoreCase);
					trimmedValue = trimmedValue.Remove(n, trimmedFileType.Length);
				}
				// An unchanged or blank result leaves the current name in place, but the change
				// notification below is raised either way.
				if (trimmedValue != this.Name && !string.IsNullOrWhiteSpace(trimmedValue))
				{
					this.attachmentField.Name = trimmedValue.Trim();
					this.Updated = true;
				}
				this.OnPropertyChanged("Name", true);
			}
		}

		public int Number
		{
			get
			{
				return this.attachmentField.Number;
			}
		}

		public bool Removed
		{
			get
			{
				return this.removedField;
			}

			set
			{
				// Only attachments with both a nonzero TransactionNumber and a nonzero Number can
				// be marked removed; for any other attachment the assignment is silently ignored.
				if (this.TransactionNumber != 0 && this.Number != 0)
				{
					this.removedField = value;
					this.OnPropertyChanged("Removed");
					this.OnPropertyChanged("Status");
				}
			}
		}

		public int Size
		{
			get
			{
				return this.attachmentField.Size;
			}
		}

		public string Status
		{
			get
			{
				// Precedence is Removing, then Adding, then Updating, otherwise an empty string.
				if (this.TransactionNumber != 0 && this.Number != 0 && this.Removed)
				{
					return "Removing";
				}
				if (this.Added)
				{
					return "Adding";
				}
				if (this.Updated)
				{
					return "Updating";
				}
				return string.Empty;
			}
		}

		public int TransactionNumber
		{
			get
			{
				return this.attachmentField.TransactionNumber;
			}
		}

		public bool Updated
		{
			get
			{
				// A removed attachment never reports as updated, and the setter below refuses
				// changes while Removed is true.
				return !this.Removed && this.updatedField;
			}

			private set
			{
				if (!this.Removed && value != this.Updated)
				{
					this.updatedField = value;
					this.OnPropertyChanged("Updated");
					this.OnPropertyChanged("Status");
				}
			}
		}

		public static implicit operator Attachment(DataContracts.Attachment attachment)
		{
			if (attachment == null)
			{
				return null;
			}

			return new Attachment(attachment);
		}

		public static implicit operator DataContracts.Attachment(Attachment attachment)
		{
			if (ReferenceEquals(attachment, null))
			{
				return null;
			}

			// Returns the wrapped contract instance itself, so edits made through this wrapper are
			// already present in it.
			return attachment.attachmentField;
		}

		public static bool operator ==(Attachment attachment1, Attachment attachment2)
		{
			// Goes through the static object.Equals, which handles nulls and then calls the
			// Equals(object) override below.
			return Equals(attachment1, attachment2);
		}

		public static bool operator !=(Attachment attachment1, Attachment attachment2)
		{
			return !(attachment1 == attachment2);
		}

		#region IEquatable<Attachment> Members

		public bool Equals(Attachment other)
		{
			if (ReferenceEquals(other, null))
			{
				return false;
			}

			if (ReferenceEquals(other, this))
			{
				return true;
			}

			// Two separately constructed wrappers are equal when their construction-time keys
			// match.
			return this.attachmentKey == other.attachmentKey;
		}

		#endregion

		public sealed override bool Equals(object obj)
		{
			return this.Equals(obj as Attachment);
		}

		public override int GetHashCode()
		{
			return this.attachmentKey.GetHashCode();
		}

		private static string StripInvalidCharacters(string value)
		{
			// Letters, digits and these listed characters are kept; every other character is
			// dropped, and trailing dots are trimmed from the result.
			var invalidCharacters = new[] { ' ', '`', '~', '!', '@', '#', '$', '%', '^', '&', '(', ')', '-', '_', '=', '+', '[', '{', ']', '}', ';', '\'', ',', '.' };
			var validCharactersBuilder = new StringBuilder();
			foreach (char c in value)
			{
				if (char.IsLetterOrDigit(c) || invalidCharacters.Contains(c))
				{
					validCharactersBuilder.Append(c);
				}
			}

			return validCharactersBuilder.ToString().TrimEnd('.');
		}
	}
}
