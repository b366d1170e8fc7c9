#:project ../src/NegManagement.csproj
/*
 * The library's example: prints each record of NEG in the current folder and copies those
 * whose status is not 0 into NEGMIN.
 */
using System;
using System.IO;
using NegManagement;

NegFile finalFile = new NegFile( NegFile.FinalFileName );
NegFile smallFile = new NegFile( NegFile.SmallFileName );
finalFile.OpenFile( false, FileAccess.Read );
smallFile.OpenFile( true, FileAccess.Write );
NegRecord neg;
while ((neg = finalFile.ReadNextRecord()) != null)
{
	Console.WriteLine( neg.ToString() );
	neg.IsWriteToFile = neg.m_Neg != 0;
	if (neg.IsWriteToFile)
		smallFile.WriteRecord( neg );
}
finalFile.CloseFile();
smallFile.CloseFile();
