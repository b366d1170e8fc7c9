/*
 * Tests check reading, filtering, writing and building NEG records against temporary files. Each
 * record is 20 ASCII characters: a 19-character card number, then a status digit read as m_Neg.
 * Reading returns the records in order, then null. Opening with create for writing is expected to
 * drop what the file held before. A file that is missing fails to open, reads null and fails to
 * close.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace NegManagement.Tests
{
	public class NegFileTests
	{
		/// <summary>
		/// Records[1] ends in 0, so a filter on m_Neg != 0 keeps only Records[0] and Records[2].
		/// </summary>
		static string[] Records = { "12345678901234567891", "22222222222222222220", "33333333333333333332" };

		static NegFile OpenTempFile( string text, bool bCreate, FileAccess FA )
		{
			string path = Path.GetTempFileName();
			File.WriteAllText( path, text );
			NegFile file = new NegFile( path );
			Assert.True( file.OpenFile( bCreate, FA ) );
			return file;
		}

		[Fact]
		public void ReadsEachRecordInOrderThenNull()
		{
			// The trailing newline must not yield a fourth record.
			NegFile file = OpenTempFile( string.Concat( Records ) + "\n", false, FileAccess.Read );
			foreach (string record in Records)
			{
				NegRecord neg = file.ReadNextRecord();
				Assert.Equal( record.Substring( 0, 19 ), neg.CardNumber );
				Assert.Equal( record[19] - '0', neg.m_Neg );
			}
			Assert.Null( file.ReadNextRecord() );
			Assert.True( file.CloseFile() );
			File.Delete( file.FileName );
		}

		[Fact]
		public void WritesTheChosenRecordsExactly()
		{
			NegFile source = OpenTempFile( string.Concat( Records ), false, FileAccess.Read );
			// The file is prefilled with four records, so the exact equality below shows that
			// opening with create discards the old content.
			NegFile target = OpenTempFile( string.Concat( Records ) + Records[0], true, FileAccess.Write );
			NegRecord neg;
			while ((neg = source.ReadNextRecord()) != null)
				if (neg.m_Neg != 0)
					target.WriteRecord( neg );
			// Written after the filtered records, so the expected order is 0, 2, 1.
			target.WriteRecord( new NegRecord( Encoding.ASCII.GetBytes( Records[1] ) ) );
			source.CloseFile();
			Assert.True( target.CloseFile() );
			Assert.Equal( Records[0] + Records[2] + Records[1], File.ReadAllText( target.FileName ) );
			File.Delete( source.FileName );
			File.Delete( target.FileName );
		}

		[Fact]
		public void BuildsARecordFromRawBytes()
		{
			NegRecord neg = new NegRecord( Encoding.ASCII.GetBytes( Records[0] ) );
			Assert.Equal( "1234567890123456789", neg.CardNumber );
			Assert.Equal( 1, neg.m_Neg );
			Assert.Equal( Records[0], neg.ToString() );
		}

		[Fact]
		public void MissingFileReadsNoRecord()
		{
			NegFile file = new NegFile( Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() ) );
			Assert.False( file.OpenFile( false, FileAccess.Read ) );
			Assert.Null( file.ReadNextRecord() );
			Assert.False( file.CloseFile() );
		}
	}
}
