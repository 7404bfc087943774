// Stands in for the maker's bririlin RecordStoreListener (bririlin.unity.io): told when writing a record
// fails; it gets the record's stream to flush again and answers whether the write went through.
using System;
using java.io;

namespace bririlin.unity.io
{
	public interface RecordStoreListener
	{
		bool OnWriteRecordError(DataOutputStream dos, Exception err);
	}
}
