/*
 * Reads and writes a card block list as fixed 20-character records: 19 card-number characters,
 * then one status digit. Callers open a NegFile for reading or writing, pass records between
 * ReadNextRecord and WriteRecord, then call CloseFile.
 */
using System;
using System.Text;
using System.IO;

namespace NegManagement
{
	public class NegRecord
	{
		public string m_CardNumber;
		public int m_Neg;
		public bool m_bWriteToFile;
		public char[] FileBuffer;

		public NegRecord()
		{

		}
		public NegRecord( byte[] buffer )
		{

			m_CardNumber = System.Text.Encoding.UTF8.GetString( buffer ).Substring(0,19);
			// Turns the final ASCII digit into its value, e.g. '1' (0x31) minus 0x30 gives 1.
			m_Neg = buffer[buffer.Length-1] - 0x30;
			m_bWriteToFile = false;
		}
		public NegRecord( char[] buffer )
		{
			// Keeps the raw characters so WriteRecord can write the record back exactly as read.
			FileBuffer = buffer;
			m_CardNumber = new string( buffer, 0, 19);
			m_Neg = buffer[buffer.Length-1] - 0x30;
			m_bWriteToFile = false;
		}
		public string CardNumber
		{
			get { return m_CardNumber; }
		}
		public bool IsWriteToFile
		{
			get { return m_bWriteToFile; }
			set { m_bWriteToFile = value; }
		}

		public override string ToString()
		{
			return m_CardNumber + m_Neg.ToString();
		}
	};

	public class NegFile
	{

		public static string FinalFileName = "NEG";
		public static string SmallFileName = "NEGMIN";

		public string FileName;
		public FileStream negFile;
		public StreamReader fReader;
		public StreamWriter fWriter;

		public NegFile()
		{
		}
		public NegFile( string fileName )
		{
			FileName = fileName;
		}
		public bool OpenFile( bool bCreate, FileAccess FA )
		{
			try
			{
				FileMode fm = FileMode.Open;
				if (bCreate)
					fm = FileMode.Create;
				else
					fm = FileMode.Open;
				// If opening throws, the catch below leaves the reader and writer null, so
				// ReadNextRecord returns null, and OpenFile returns false.
				negFile = new FileStream( FileName, fm, FA );

				// Only Read or Write creates a wrapper; ReadWrite creates neither.
				if (FA == FileAccess.Read)
					fReader = new StreamReader(negFile);
				if (FA == FileAccess.Write)
					fWriter = new StreamWriter(negFile);

			}
			catch
			{
				return false;
			}
			return true;
		}

		public NegRecord ReadNextRecord()
		{
			if (fReader == null)
				return null;

			char[] rec = new char[20];
			// Treats the next 20 characters as one record; fewer than 20 left means end of file.
			int sz = fReader.ReadBlock( rec, 0, 20 );
			if (sz < 20)
				return null;
			return new NegRecord( rec );
		}
		public bool WriteRecord( NegRecord neg )
		{
			// A record not read from a file has no raw characters, so its fields are written.
			fWriter.Write( neg.FileBuffer ?? neg.ToString().ToCharArray() );
			return true;
		}
		public bool CloseFile()
		{
			try
			{
				// The writer is closed before the stream, so its buffered text reaches the file
				// first.
				if (fReader != null)
					fReader.Close();
				if (fWriter != null)
					fWriter.Close();

				negFile.Close();
			}
			catch (Exception )
			{
				return false;
			}
			return true;
		}
	};
}
