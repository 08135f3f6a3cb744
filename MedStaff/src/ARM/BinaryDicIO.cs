/*
 * Reads and writes lists of reference-data records as flat binary files, one file per record type,
 * with a loader and saver pair for each of 35 types. The constructor puts every pair into two
 * Hashtables keyed by the record's Type. The public Load and Save overloads look up the delegate
 * and invoke it, either through the generic signature or through DynamicInvoke when the type is
 * known only at run time. A file is a bare run of records with no header, count or type tag: an
 * eight-byte ID, then for each optional field a one-byte presence flag, followed by the value only
 * when the flag is 1. A loader reads records until the stream position reaches the length taken at
 * open, so a saver and its loader must list the same fields in the same order with the same
 * widths.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using MedStaff.ARM.Domain;

namespace MedStaff.ARM
{
	/// <summary>
	/// Holds no state beyond the two lookup tables filled in the constructor, so one instance can
	/// serve any number of Load and Save calls, each opening and closing its own file. The per-type
	/// methods have no access modifier and are therefore private, reachable from outside only
	/// through the delegates stored in the tables.
	/// </summary>
	public class BinaryDicIO
	{
		/// <summary>
		/// Presence flag written before an optional field that has a value. Loaders compare the
		/// flag byte for equality with this value only, so any other byte, not just 0, is read as
		/// an absent field with no value bytes after it.
		/// </summary>
		const byte TRUE = 1;
		/// <summary>
		/// Absence flag for a null optional field. Because it is typed byte, BinaryWriter.Write
		/// picks the one-byte overload; an int here would write four bytes, and every loader, which
		/// reads a single byte with ReadByte, would lose its place.
		/// </summary>
		const byte FALSE = 0;

		/// <summary>
		/// Registers a loader and a saver for each supported record type. Hashtable.Add throws
		/// ArgumentException on a duplicate key, so registering a type twice makes construction
		/// fail; a type not registered here cannot be used with any Load or Save overload.
		/// </summary>
		public BinaryDicIO()
		{
		// Binary dictionaries
          hashLoad = new Hashtable(35);
          // Both tables start with capacity 35, the number of types registered below, and end up
          // with the same key set: one load delegate and one save delegate per type.
          hashSave = new Hashtable(35);

          // Each entry's key must be the same type as the delegate's generic argument. The generic
          // Load and Save cast the looked-up value with as to DicLoadDelegate<T> or
          // DicSaveDelegate<T> for the T they were called with, and a mismatched registration
          // would make that cast yield null.
          hashLoad.Add(typeof(Kladr), new DicLoadDelegate<Kladr>(LoadKladrDic));
          hashSave.Add(typeof(Kladr), new DicSaveDelegate<Kladr>(SaveKladrDic));

          // AcademicDegree, like most types registered from here on, uses the
          // ID-plus-optional-Name layout. The types whose records also carry a Parent after the
          // Name are EducationInstitution, Nomenclature, Post, Speciality, Subdivision,
          // AbsenceType, Nomination, Level, CertificateSpeciality and RecordTypeOutDel.
          hashLoad.Add(typeof(AcademicDegree), new DicLoadDelegate<AcademicDegree>(LoadAcademicDegreeDic));
          hashSave.Add(typeof(AcademicDegree), new DicSaveDelegate<AcademicDegree>(SaveAcademicDegreeDic));

          hashLoad.Add(typeof(Citizenship), new DicLoadDelegate<Citizenship>(LoadCitizenshipDic));
          hashSave.Add(typeof(Citizenship), new DicSaveDelegate<Citizenship>(SaveCitizenshipDic));

          hashLoad.Add(typeof(DocumentType), new DicLoadDelegate<DocumentType>(LoadDocumentTypeDic));
          hashSave.Add(typeof(DocumentType), new DicSaveDelegate<DocumentType>(SaveDocumentTypeDic));

          hashLoad.Add(typeof(EducationInstitution), new DicLoadDelegate<EducationInstitution>(LoadEducationInstitutionDic));
          hashSave.Add(typeof(EducationInstitution), new DicSaveDelegate<EducationInstitution>(SaveEducationInstitutionDic));

          hashLoad.Add(typeof(EducationType), new DicLoadDelegate<EducationType>(LoadEducationTypeDic));
          hashSave.Add(typeof(EducationType), new DicSaveDelegate<EducationType>(SaveEducationTypeDic));

          hashLoad.Add(typeof(Marriage), new DicLoadDelegate<Marriage>(LoadMarriageDic));
          hashSave.Add(typeof(Marriage), new DicSaveDelegate<Marriage>(SaveMarriageDic));

          hashLoad.Add(typeof(MedicalCare), new DicLoadDelegate<MedicalCare>(LoadMedicalCareDic));
          hashSave.Add(typeof(MedicalCare), new DicSaveDelegate<MedicalCare>(SaveMedicalCareDic));

          hashLoad.Add(typeof(MedicalCondition), new DicLoadDelegate<MedicalCondition>(LoadMedicalConditionDic));
          hashSave.Add(typeof(MedicalCondition), new DicSaveDelegate<MedicalCondition>(SaveMedicalConditionDic));

          hashLoad.Add(typeof(Military), new DicLoadDelegate<Military>(LoadMilitaryDic));
          hashSave.Add(typeof(Military), new DicSaveDelegate<Military>(SaveMilitaryDic));

          hashLoad.Add(typeof(Nomenclature), new DicLoadDelegate<Nomenclature>(LoadNomenclatureDic));
          hashSave.Add(typeof(Nomenclature), new DicSaveDelegate<Nomenclature>(SaveNomenclatureDic));

          hashLoad.Add(typeof(Position), new DicLoadDelegate<Position>(LoadPositionDic));
          hashSave.Add(typeof(Position), new DicSaveDelegate<Position>(SavePositionDic));

          hashLoad.Add(typeof(PositionType), new DicLoadDelegate<PositionType>(LoadPositionTypeDic));
          hashSave.Add(typeof(PositionType), new DicSaveDelegate<PositionType>(SavePositionTypeDic));

          hashLoad.Add(typeof(Post), new DicLoadDelegate<Post>(LoadPostDic));
          hashSave.Add(typeof(Post), new DicSaveDelegate<Post>(SavePostDic));

          hashLoad.Add(typeof(PostGraduationEducationType), new DicLoadDelegate<PostGraduationEducationType>(LoadPostGraduationEducationTypeDic));
          hashSave.Add(typeof(PostGraduationEducationType), new DicSaveDelegate<PostGraduationEducationType>(SavePostGraduationEducationTypeDic));

          hashLoad.Add(typeof(QualificationCategory), new DicLoadDelegate<QualificationCategory>(LoadQualificationCategoryDic));
          hashSave.Add(typeof(QualificationCategory), new DicSaveDelegate<QualificationCategory>(SaveQualificationCategoryDic));

          hashLoad.Add(typeof(RecordTypeIn), new DicLoadDelegate<RecordTypeIn>(LoadRecordTypeInDic));
          hashSave.Add(typeof(RecordTypeIn), new DicSaveDelegate<RecordTypeIn>(SaveRecordTypeInDic));

          hashLoad.Add(typeof(RecordTypeOut), new DicLoadDelegate<RecordTypeOut>(LoadRecordTypeOutDic));
          hashSave.Add(typeof(RecordTypeOut), new DicSaveDelegate<RecordTypeOut>(SaveRecordTypeOutDic));

          hashLoad.Add(typeof(Regime), new DicLoadDelegate<Regime>(LoadRegimeDic));
          hashSave.Add(typeof(Regime), new DicSaveDelegate<Regime>(SaveRegimeDic));

          hashLoad.Add(typeof(RegistrationType), new DicLoadDelegate<RegistrationType>(LoadRegistrationTypeDic));
          hashSave.Add(typeof(RegistrationType), new DicSaveDelegate<RegistrationType>(SaveRegistrationTypeDic));

          hashLoad.Add(typeof(SkipPaymentReason), new DicLoadDelegate<SkipPaymentReason>(LoadSkipPaymentReasonDic));
          hashSave.Add(typeof(SkipPaymentReason), new DicSaveDelegate<SkipPaymentReason>(SaveSkipPaymentReasonDic));

          hashLoad.Add(typeof(Speciality), new DicLoadDelegate<Speciality>(LoadSpecialityDic));
          hashSave.Add(typeof(Speciality), new DicSaveDelegate<Speciality>(SaveSpecialityDic));

          hashLoad.Add(typeof(Subdivision), new DicLoadDelegate<Subdivision>(LoadSubdivisionDic));
          hashSave.Add(typeof(Subdivision), new DicSaveDelegate<Subdivision>(SaveSubdivisionDic));

          // Territory is the only type with a decimal field, 16 bytes on disk. It is one of two
          // types, with Kladr, whose records hold more than Name and Parent.
          hashLoad.Add(typeof(Territory), new DicLoadDelegate<Territory>(LoadTerritoryDic));
          hashSave.Add(typeof(Territory), new DicSaveDelegate<Territory>(SaveTerritoryDic));

          hashLoad.Add(typeof(YesNo), new DicLoadDelegate<YesNo>(LoadYesNoDic));
          hashSave.Add(typeof(YesNo), new DicSaveDelegate<YesNo>(SaveYesNoDic));

          hashLoad.Add(typeof(AbsenceType), new DicLoadDelegate<AbsenceType>(LoadAbsenceTypeDic));
          hashSave.Add(typeof(AbsenceType), new DicSaveDelegate<AbsenceType>(SaveAbsenceTypeDic));

          hashLoad.Add(typeof(Country), new DicLoadDelegate<Country>(LoadCountryDic));
          hashSave.Add(typeof(Country), new DicSaveDelegate<Country>(SaveCountryDic));

          hashLoad.Add(typeof(Nomination), new DicLoadDelegate<Nomination>(LoadNominationDic));
          hashSave.Add(typeof(Nomination), new DicSaveDelegate<Nomination>(SaveNominationDic));

          hashLoad.Add(typeof(Level), new DicLoadDelegate<Level>(LoadLevelDic));
          hashSave.Add(typeof(Level), new DicSaveDelegate<Level>(SaveLevelDic));

          hashLoad.Add(typeof(RecordTypeMoveInOrg), new DicLoadDelegate<RecordTypeMoveInOrg>(LoadRecordTypeMoveInOrgDic));
          hashSave.Add(typeof(RecordTypeMoveInOrg), new DicSaveDelegate<RecordTypeMoveInOrg>(SaveRecordTypeMoveInOrgDic));

          hashLoad.Add(typeof(RecordTypeMoveOutOrg), new DicLoadDelegate<RecordTypeMoveOutOrg>(LoadRecordTypeMoveOutOrgDic));
          hashSave.Add(typeof(RecordTypeMoveOutOrg), new DicSaveDelegate<RecordTypeMoveOutOrg>(SaveRecordTypeMoveOutOrgDic));

          hashLoad.Add(typeof(CertificateSpeciality), new DicLoadDelegate<CertificateSpeciality>(LoadCertificateSpecialityDic));
          hashSave.Add(typeof(CertificateSpeciality), new DicSaveDelegate<CertificateSpeciality>(SaveCertificateSpecialityDic));

          hashLoad.Add(typeof(RecordTypeInAdd), new DicLoadDelegate<RecordTypeInAdd>(LoadRecordTypeInAddDic));
          hashSave.Add(typeof(RecordTypeInAdd), new DicSaveDelegate<RecordTypeInAdd>(SaveRecordTypeInAddDic));

          hashLoad.Add(typeof(RecordTypeOutDel), new DicLoadDelegate<RecordTypeOutDel>(LoadRecordTypeOutDelDic));
          hashSave.Add(typeof(RecordTypeOutDel), new DicSaveDelegate<RecordTypeOutDel>(SaveRecordTypeOutDelDic));

          // Last of the 35 registrations. A new record type needs a pair added here as well as its
          // own loader and saver below; without the pair, Load and Save for that type fail at the
          // lookup.
          hashLoad.Add(typeof(RecordTypeInStudType), new DicLoadDelegate<RecordTypeInStudType>(LoadRecordTypeInStudTypeDic));
          hashSave.Add(typeof(RecordTypeInStudType), new DicSaveDelegate<RecordTypeInStudType>(SaveRecordTypeInStudTypeDic));

		}

		#region loaders and savers
        /// <summary>
        /// Reads a whole Kladr file into a list in file order. Each record is the ID followed by
        /// six flagged optional fields in the order Parent, Name, Level, ShortType, FullType,
        /// PostIndex. This puts Parent before Name, the reverse of the other Parent-bearing types,
        /// and the order must match SaveKladrDic exactly. A record with every optional field absent
        /// takes 14 bytes: eight for the ID and one flag byte for each of the six fields.
        /// </summary>
        List<Kladr> LoadKladrDic(string filename)
        {
            List<Kladr> list = new List<Kladr>();
            // FileMode.Open requires the file to exist and throws FileNotFoundException otherwise.
            // Nothing is caught here, so the exception reaches the caller and no list is returned.
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                // The length is taken once, before reading, and the loop below stops when the
                // position equals it exactly; an empty file therefore yields an empty list.
                long length = stream.Length;

                // The UTF-8 encoding must match the one SaveKladrDic gives its writer, because
                // ReadString decodes the length-prefixed bytes with it.
                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    // Each pass reads one whole record, so the position lands exactly on the
                    // length only when the file ends on a record boundary. If the file ends
                    // partway through a record, the next ReadInt64, ReadByte or ReadString throws
                    // EndOfStreamException, and the records read so far are lost with the
                    // exception.
                    while (stream.Position != length)
                    {
                        Kladr v = new Kladr();
                        // The ID is stored unconditionally as eight bytes with no presence flag,
                        // so every record starts with it.
                        v.ID = reader.ReadInt64();

                        // Reads one flag byte. The eight Parent bytes follow only when the flag is
                        // 1; otherwise Parent is left unassigned and no further bytes are consumed
                        // for it.
                        if (reader.ReadByte() == TRUE) v.Parent = (long?)reader.ReadInt64();

                        // In this layout Name comes after Parent. ReadString reads a 7-bit-encoded
                        // length prefix and then that many UTF-8 bytes.
                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        // Level takes four bytes when present, matching the int written by
                        // SaveKladrDic.
                        if (reader.ReadByte() == TRUE) v.Level = (int?)reader.ReadInt32();

                        // ShortType, FullType and PostIndex are each read like Name, behind their
                        // own flag byte, and in this fixed order.
                        if (reader.ReadByte() == TRUE) v.ShortType = reader.ReadString();

                        if (reader.ReadByte() == TRUE) v.FullType = reader.ReadString();

                        if (reader.ReadByte() == TRUE) v.PostIndex = reader.ReadString();

                        // The item is added only after all its fields have been read, so an
                        // exception mid-record never leaves a half-filled Kladr in the list.
                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes the list to a Kladr file in list order, producing the layout LoadKladrDic reads.
        /// Each record is the ID, then a flag byte and optional value for Parent, Name, Level,
        /// ShortType, FullType and PostIndex in turn. A null list or a null element throws
        /// NullReferenceException after the file has already been created.
        /// </summary>
        void SaveKladrDic(List<Kladr> list, string filename)
        {
            // FileMode.Create makes a new file or truncates an existing one on open, so the
            // previous contents are gone before the first record is written. An exception partway
            // through leaves the file holding at most the records written before it.
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                // UTF-8 here must match the reader's encoding, since Write(string) stores the byte
                // count of the UTF-8 form as the length prefix. Disposing the writer at the end of
                // this using block flushes it and closes the file stream.
                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    // Records go out in list order and LoadKladrDic appends them in file order, so
                    // a save followed by a load gives back the same sequence.
                    foreach (Kladr e in list)
                    {
                        // Written with no flag. LoadKladrDic reads it back with ReadInt64, so this
                        // must come out as exactly eight bytes.
                        writer.Write(e.ID);

                        // A null Parent produces only the flag byte 0 and no value bytes, which is
                        // what the loader expects when it sees a flag other than 1.
                        if (e.Parent == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            // The explicit cast unwraps the nullable, known to be non-null here,
                            // and selects the eight-byte long overload.
                            writer.Write((long)e.Parent);
                        }

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            // Write(string) stores a 7-bit-encoded length prefix followed by the
                            // UTF-8 bytes: for a Name of "AB" that is flag 1, prefix byte 2, then
                            // two bytes, four bytes in all. An empty Name still gets flag 1 and a
                            // prefix of 0, so it loads back as an empty string rather than null.
                            writer.Write(e.Name);
                        }

                        if (e.Level == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            // The cast to int selects the four-byte overload, matching ReadInt32
                            // in the loader.
                            writer.Write((int)e.Level);
                        }

                        // ShortType, FullType and PostIndex each go through the same null check.
                        // The sequence Parent, Name, Level, ShortType, FullType, PostIndex must
                        // stay as it is to match the loader.
                        if (e.ShortType == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.ShortType);
                        }

                        if (e.FullType == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.FullType);
                        }

                        if (e.PostIndex == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.PostIndex);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Loads a file of AcademicDegree records, each an eight-byte ID and one flagged Name. For
        /// example, ID 5 with Name "AB" occupies 12 bytes: 05 then seven zero bytes (BinaryReader
        /// is little-endian), flag 1, length byte 2 and the two ASCII bytes. With a null Name the
        /// same record is 9 bytes.
        /// </summary>
        List<AcademicDegree> LoadAcademicDegreeDic(string filename)
        {
            List<AcademicDegree> list = new List<AcademicDegree>();
            // Opening an absent file throws here, before any list is built.
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    // Stops exactly at the length read at open. If the file size is not a sum of
                    // whole records, the reads end in EndOfStreamException instead.
                    while (stream.Position != length)
                    {
                        AcademicDegree v = new AcademicDegree();
                        v.ID = reader.ReadInt64();

                        // A string follows only a flag of 1. Reading a string after any other flag
                        // would misalign every later record.
                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes AcademicDegree records in the layout LoadAcademicDegreeDic reads: ID, then flag
        /// and Name. Nothing in the file names the record type, so the loader chosen at load time
        /// alone decides how the bytes are interpreted.
        /// </summary>
        void SaveAcademicDegreeDic(List<AcademicDegree> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (AcademicDegree e in list)
                    {
                        writer.Write(e.ID);

                        // A null Name is written as the single byte 0, which gives the 9-byte
                        // record from the loader's example.
                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Loads Citizenship records in the same ID-plus-flagged-Name layout as AcademicDegree.
        /// Because neither format carries a type tag, a file saved for one of these types loads
        /// without error through the other's loader.
        /// </summary>
        List<Citizenship> LoadCitizenshipDic(string filename)
        {
            List<Citizenship> list = new List<Citizenship>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        Citizenship v = new Citizenship();
                        // Read before the flag, because the saver writes it first and
                        // unconditionally.
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes one record per list item: the ID first, then 0 for a null Name, or 1 followed by
        /// the length-prefixed Name. An empty list produces an empty file, which the loader turns
        /// back into an empty list.
        /// </summary>
        void SaveCitizenshipDic(List<Citizenship> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (Citizenship e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Builds DocumentType items from consecutive ID-and-optional-Name records. A file of n
        /// records with no Names is exactly 9n bytes long, and each present Name adds its prefix
        /// and UTF-8 bytes.
        /// </summary>
        List<DocumentType> LoadDocumentTypeDic(string filename)
        {
            List<DocumentType> list = new List<DocumentType>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        DocumentType v = new DocumentType();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Mirrors LoadDocumentTypeDic field for field. Changing the order here, or adding a field
        /// without the same change in the loader, makes the loader misread every record after the
        /// first.
        /// </summary>
        void SaveDocumentTypeDic(List<DocumentType> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (DocumentType e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Reads EducationInstitution records: ID, flagged Name, then flagged Parent, the order
        /// shared by all the Name-and-Parent types here. The smallest record, with both fields
        /// absent, is 10 bytes. With Name "ABC" and a Parent it is 8 + 1 + 1 + 3 + 1 + 8 = 22
        /// bytes.
        /// </summary>
        List<EducationInstitution> LoadEducationInstitutionDic(string filename)
        {
            List<EducationInstitution> list = new List<EducationInstitution>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        EducationInstitution v = new EducationInstitution();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        // Parent is read as a long and stored as a nullable. With flag 0 it stays
                        // unassigned and no bytes are consumed for it.
                        if (reader.ReadByte() == TRUE) v.Parent = (long?)reader.ReadInt64();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes each institution as the ID, then Name and Parent each behind a flag, the order
        /// LoadEducationInstitutionDic expects.
        /// </summary>
        void SaveEducationInstitutionDic(List<EducationInstitution> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (EducationInstitution e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }

                        // Parent is checked after Name. Swapping these two blocks would make the
                        // loader treat Parent's bytes as a string length and text.
                        if (e.Parent == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write((long)e.Parent);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Loads EducationType records from the plain ID-plus-Name layout. An empty file makes the
        /// loop run zero times and returns an empty list, not null.
        /// </summary>
        List<EducationType> LoadEducationTypeDic(string filename)
        {
            List<EducationType> list = new List<EducationType>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        EducationType v = new EducationType();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Saves EducationType records. The file is replaced even when the list is empty, leaving a
        /// zero-length file.
        /// </summary>
        void SaveEducationTypeDic(List<EducationType> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (EducationType e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Marriage records use the ID-plus-flagged-Name layout, and Name is set only when its flag
        /// byte is exactly 1.
        /// </summary>
        List<Marriage> LoadMarriageDic(string filename)
        {
            List<Marriage> list = new List<Marriage>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        Marriage v = new Marriage();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes Marriage records. A Name that is null on save comes back null on load, and a
        /// non-null Name, empty included, comes back non-null.
        /// </summary>
        void SaveMarriageDic(List<Marriage> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (Marriage e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Reads MedicalCare items. The position check runs only between records, so a file cut
        /// inside a Name string surfaces as EndOfStreamException from ReadString.
        /// </summary>
        List<MedicalCare> LoadMedicalCareDic(string filename)
        {
            List<MedicalCare> list = new List<MedicalCare>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        MedicalCare v = new MedicalCare();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes MedicalCare items as ID, flag and optional Name, one after another with no
        /// separator or count.
        /// </summary>
        void SaveMedicalCareDic(List<MedicalCare> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (MedicalCare e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Reads MedicalCondition records. IDs are not checked for uniqueness or order, so
        /// duplicates in the file become duplicate items in the list.
        /// </summary>
        List<MedicalCondition> LoadMedicalConditionDic(string filename)
        {
            List<MedicalCondition> list = new List<MedicalCondition>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        MedicalCondition v = new MedicalCondition();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes MedicalCondition records in list order, duplicates included, since nothing here
        /// filters them.
        /// </summary>
        void SaveMedicalConditionDic(List<MedicalCondition> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (MedicalCondition e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Military records hold an eight-byte ID followed by the flagged Name. The record count is
        /// not stored; it follows from reading until the length captured at open.
        /// </summary>
        List<Military> LoadMilitaryDic(string filename)
        {
            List<Military> list = new List<Military>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        Military v = new Military();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Saves Military records. Each call rewrites the whole file, so saving a subset of items
        /// drops the rest from it.
        /// </summary>
        void SaveMilitaryDic(List<Military> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (Military e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Nomenclature records carry a Parent after the Name, giving two flag bytes per record.
        /// Parent is restored as the stored long; nothing checks that it matches any ID in the
        /// file.
        /// </summary>
        List<Nomenclature> LoadNomenclatureDic(string filename)
        {
            List<Nomenclature> list = new List<Nomenclature>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        Nomenclature v = new Nomenclature();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        if (reader.ReadByte() == TRUE) v.Parent = (long?)reader.ReadInt64();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes Nomenclature records as ID, flagged Name and flagged Parent. Records go out in
        /// list order whatever their Parent values, so a child may precede its parent in the file.
        /// </summary>
        void SaveNomenclatureDic(List<Nomenclature> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (Nomenclature e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }

                        if (e.Parent == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write((long)e.Parent);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Loads Position records in the ID-plus-Name layout shared by 23 of the 35 types.
        /// </summary>
        List<Position> LoadPositionDic(string filename)
        {
            List<Position> list = new List<Position>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        Position v = new Position();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes Position records for LoadPositionDic. The prefix holds the Name's UTF-8 byte
        /// count in 7-bit groups, so a Name of 200 ASCII characters needs two prefix bytes, while
        /// one under 128 bytes needs one.
        /// </summary>
        void SavePositionDic(List<Position> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (Position e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Reads PositionType records into a fresh list on each call. The instance keeps no
        /// reference to it, so two loads of the same file give two independent lists of new
        /// objects.
        /// </summary>
        List<PositionType> LoadPositionTypeDic(string filename)
        {
            List<PositionType> list = new List<PositionType>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        PositionType v = new PositionType();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes PositionType records. Each item costs 9 bytes, plus the length prefix and UTF-8
        /// bytes of a non-null Name.
        /// </summary>
        void SavePositionTypeDic(List<PositionType> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (PositionType e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Post records follow the Name-then-Parent layout, two flag bytes per record. Parent comes
        /// back as a nullable long, and a flag of 0 leaves it unassigned.
        /// </summary>
        List<Post> LoadPostDic(string filename)
        {
            List<Post> list = new List<Post>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        Post v = new Post();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        if (reader.ReadByte() == TRUE) v.Parent = (long?)reader.ReadInt64();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Saves Post records. The Parent block must stay after the Name block, as in LoadPostDic.
        /// </summary>
        void SavePostDic(List<Post> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (Post e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }

                        if (e.Parent == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write((long)e.Parent);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Reads PostGraduationEducationType records. Only ID and Name are restored; any other
        /// property of the type keeps the value the new object starts with.
        /// </summary>
        List<PostGraduationEducationType> LoadPostGraduationEducationTypeDic(string filename)
        {
            List<PostGraduationEducationType> list = new List<PostGraduationEducationType>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        PostGraduationEducationType v = new PostGraduationEducationType();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Saves only ID and Name of each PostGraduationEducationType; other properties of the type
        /// are not written.
        /// </summary>
        void SavePostGraduationEducationTypeDic(List<PostGraduationEducationType> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (PostGraduationEducationType e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Loads QualificationCategory records. For a non-ASCII Name the length prefix counts UTF-8
        /// bytes, not characters, so a character that encodes to two bytes adds two to it.
        /// </summary>
        List<QualificationCategory> LoadQualificationCategoryDic(string filename)
        {
            List<QualificationCategory> list = new List<QualificationCategory>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        QualificationCategory v = new QualificationCategory();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes QualificationCategory records in the ID, flag, optional Name layout that
        /// LoadQualificationCategoryDic reads.
        /// </summary>
        void SaveQualificationCategoryDic(List<QualificationCategory> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (QualificationCategory e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Reads RecordTypeIn records. The layout is byte-for-byte the same as RecordTypeOut's, so
        /// only the choice of loader tells the two files apart.
        /// </summary>
        List<RecordTypeIn> LoadRecordTypeInDic(string filename)
        {
            List<RecordTypeIn> list = new List<RecordTypeIn>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        RecordTypeIn v = new RecordTypeIn();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Saves RecordTypeIn records, ID first and then the flagged Name; a null list throws after
        /// the file has been truncated.
        /// </summary>
        void SaveRecordTypeInDic(List<RecordTypeIn> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (RecordTypeIn e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Reads RecordTypeOut records: the ID and, behind a flag byte of 1, the Name.
        /// </summary>
        List<RecordTypeOut> LoadRecordTypeOutDic(string filename)
        {
            List<RecordTypeOut> list = new List<RecordTypeOut>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        RecordTypeOut v = new RecordTypeOut();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes RecordTypeOut records to a newly created or truncated file in list order.
        /// </summary>
        void SaveRecordTypeOutDic(List<RecordTypeOut> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (RecordTypeOut e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Loads Regime records. A file shorter than 8 bytes but not empty throws
        /// EndOfStreamException on the first ReadInt64.
        /// </summary>
        List<Regime> LoadRegimeDic(string filename)
        {
            List<Regime> list = new List<Regime>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        Regime v = new Regime();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Saves Regime records; with every Name null, n items give a file of 9n bytes.
        /// </summary>
        void SaveRegimeDic(List<Regime> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (Regime e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Reads RegistrationType records from the ID-plus-flagged-Name layout until the stream
        /// reaches the length taken at open.
        /// </summary>
        List<RegistrationType> LoadRegistrationTypeDic(string filename)
        {
            List<RegistrationType> list = new List<RegistrationType>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        RegistrationType v = new RegistrationType();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes RegistrationType records, one flag byte per record ahead of the optional Name.
        /// </summary>
        void SaveRegistrationTypeDic(List<RegistrationType> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (RegistrationType e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Loads SkipPaymentReason records. A missing file throws FileNotFoundException from the
        /// FileStream constructor rather than returning an empty list.
        /// </summary>
        List<SkipPaymentReason> LoadSkipPaymentReasonDic(string filename)
        {
            List<SkipPaymentReason> list = new List<SkipPaymentReason>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        SkipPaymentReason v = new SkipPaymentReason();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Saves SkipPaymentReason records; the writer and stream are closed by the using blocks
        /// even when a write throws.
        /// </summary>
        void SaveSkipPaymentReasonDic(List<SkipPaymentReason> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (SkipPaymentReason e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Speciality records carry ID, flagged Name and flagged Parent, so each record is between
        /// 10 bytes and 18 bytes plus the Name's prefix and text.
        /// </summary>
        List<Speciality> LoadSpecialityDic(string filename)
        {
            List<Speciality> list = new List<Speciality>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        Speciality v = new Speciality();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        if (reader.ReadByte() == TRUE) v.Parent = (long?)reader.ReadInt64();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes Speciality records, Name before Parent, matching LoadSpecialityDic.
        /// </summary>
        void SaveSpecialityDic(List<Speciality> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (Speciality e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }

                        if (e.Parent == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write((long)e.Parent);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Reads Subdivision records with the same Name-then-Parent layout as Speciality, so the
        /// two file formats are interchangeable at the byte level.
        /// </summary>
        List<Subdivision> LoadSubdivisionDic(string filename)
        {
            List<Subdivision> list = new List<Subdivision>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        Subdivision v = new Subdivision();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        if (reader.ReadByte() == TRUE) v.Parent = (long?)reader.ReadInt64();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Saves Subdivision records. Parent is written as the raw long value, with no check that
        /// it refers to another item in the list.
        /// </summary>
        void SaveSubdivisionDic(List<Subdivision> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (Subdivision e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }

                        if (e.Parent == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write((long)e.Parent);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Reads Territory records: ID, then flagged Name, Parent, KLADR, Order and OUZ in that
        /// order. The smallest record is 13 bytes, eight for the ID and five flag bytes. With every
        /// field present, the fixed-width parts add 8 + 16 + 4 = 28 value bytes beyond the ID, plus
        /// the two strings.
        /// </summary>
        List<Territory> LoadTerritoryDic(string filename)
        {
            List<Territory> list = new List<Territory>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        Territory v = new Territory();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        if (reader.ReadByte() == TRUE) v.Parent = (long?)reader.ReadInt64();

                        // KLADR takes 16 bytes when present, the width of the decimal written by
                        // SaveTerritoryDic.
                        if (reader.ReadByte() == TRUE) v.KLADR = (decimal?)reader.ReadDecimal();

                        // Order takes four bytes, read as an int and stored as a nullable.
                        if (reader.ReadByte() == TRUE) v.Order = (int?)reader.ReadInt32();

                        // OUZ is the last field of the record, a length-prefixed UTF-8 string
                        // behind its own flag.
                        if (reader.ReadByte() == TRUE) v.OUZ = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes Territory records in the field order LoadTerritoryDic reads: Name, Parent, KLADR,
        /// Order, OUZ. Each field is preceded by 0 when null or 1 when present.
        /// </summary>
        void SaveTerritoryDic(List<Territory> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (Territory e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }

                        if (e.Parent == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write((long)e.Parent);
                        }

                        if (e.KLADR == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            // The cast to decimal selects the 16-byte decimal overload, which the
                            // loader reads back with ReadDecimal.
                            writer.Write((decimal)e.KLADR);
                        }

                        if (e.Order == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            // The cast to int selects the four-byte overload, matching ReadInt32
                            // in the loader.
                            writer.Write((int)e.Order);
                        }

                        if (e.OUZ == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.OUZ);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Loads YesNo records as an ID and an optional Name. The number of items comes entirely
        /// from the file's length, not from any stored count.
        /// </summary>
        List<YesNo> LoadYesNoDic(string filename)
        {
            List<YesNo> list = new List<YesNo>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        YesNo v = new YesNo();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Saves YesNo records in the ID-plus-flagged-Name layout.
        /// </summary>
        void SaveYesNoDic(List<YesNo> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (YesNo e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// AbsenceType records use the Name-then-Parent layout, with two flag bytes per record.
        /// </summary>
        List<AbsenceType> LoadAbsenceTypeDic(string filename)
        {
            List<AbsenceType> list = new List<AbsenceType>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        AbsenceType v = new AbsenceType();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        if (reader.ReadByte() == TRUE) v.Parent = (long?)reader.ReadInt64();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes AbsenceType records; a null Name and a null Parent each cost one byte.
        /// </summary>
        void SaveAbsenceTypeDic(List<AbsenceType> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (AbsenceType e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }

                        if (e.Parent == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write((long)e.Parent);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Reads Country records. The position is compared against the length after each whole
        /// record, never between fields.
        /// </summary>
        List<Country> LoadCountryDic(string filename)
        {
            List<Country> list = new List<Country>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        Country v = new Country();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Saves Country records in list order, ID then flagged Name.
        /// </summary>
        void SaveCountryDic(List<Country> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (Country e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Nomination records hold ID, flagged Name and flagged Parent. A flag other than 1 before
        /// Parent means the next byte already belongs to the following record.
        /// </summary>
        List<Nomination> LoadNominationDic(string filename)
        {
            List<Nomination> list = new List<Nomination>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        Nomination v = new Nomination();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        if (reader.ReadByte() == TRUE) v.Parent = (long?)reader.ReadInt64();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes Nomination records; the Parent value is the nullable unwrapped to a long once its
        /// null check has passed.
        /// </summary>
        void SaveNominationDic(List<Nomination> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (Nomination e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }

                        if (e.Parent == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write((long)e.Parent);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Reads Level records in the Name-then-Parent layout shared with Speciality, Post and the
        /// other Parent-bearing types.
        /// </summary>
        List<Level> LoadLevelDic(string filename)
        {
            List<Level> list = new List<Level>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        Level v = new Level();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        if (reader.ReadByte() == TRUE) v.Parent = (long?)reader.ReadInt64();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Saves Level records, keeping Name before Parent as LoadLevelDic expects.
        /// </summary>
        void SaveLevelDic(List<Level> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (Level e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }

                        if (e.Parent == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write((long)e.Parent);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Loads RecordTypeMoveInOrg records, an ID plus an optional Name each.
        /// </summary>
        List<RecordTypeMoveInOrg> LoadRecordTypeMoveInOrgDic(string filename)
        {
            List<RecordTypeMoveInOrg> list = new List<RecordTypeMoveInOrg>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        RecordTypeMoveInOrg v = new RecordTypeMoveInOrg();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes RecordTypeMoveInOrg records in the same layout as RecordTypeMoveOutOrg.
        /// </summary>
        void SaveRecordTypeMoveInOrgDic(List<RecordTypeMoveInOrg> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (RecordTypeMoveInOrg e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Loads RecordTypeMoveOutOrg records; a record with a null Name takes 9 bytes.
        /// </summary>
        List<RecordTypeMoveOutOrg> LoadRecordTypeMoveOutOrgDic(string filename)
        {
            List<RecordTypeMoveOutOrg> list = new List<RecordTypeMoveOutOrg>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        RecordTypeMoveOutOrg v = new RecordTypeMoveOutOrg();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Saves RecordTypeMoveOutOrg records, truncating any existing file first.
        /// </summary>
        void SaveRecordTypeMoveOutOrgDic(List<RecordTypeMoveOutOrg> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (RecordTypeMoveOutOrg e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// CertificateSpeciality records carry a flagged Parent after the flagged Name, the same
        /// layout as Speciality.
        /// </summary>
        List<CertificateSpeciality> LoadCertificateSpecialityDic(string filename)
        {
            List<CertificateSpeciality> list = new List<CertificateSpeciality>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        CertificateSpeciality v = new CertificateSpeciality();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        if (reader.ReadByte() == TRUE) v.Parent = (long?)reader.ReadInt64();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes CertificateSpeciality records, the ID followed by the Name and Parent blocks.
        /// </summary>
        void SaveCertificateSpecialityDic(List<CertificateSpeciality> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (CertificateSpeciality e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }

                        if (e.Parent == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write((long)e.Parent);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Reads RecordTypeInAdd records in the ID-plus-flagged-Name layout.
        /// </summary>
        List<RecordTypeInAdd> LoadRecordTypeInAddDic(string filename)
        {
            List<RecordTypeInAdd> list = new List<RecordTypeInAdd>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        RecordTypeInAdd v = new RecordTypeInAdd();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Saves RecordTypeInAdd records for LoadRecordTypeInAddDic, one after another with no
        /// count.
        /// </summary>
        void SaveRecordTypeInAddDic(List<RecordTypeInAdd> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (RecordTypeInAdd e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Reads RecordTypeOutDel records. Unlike RecordTypeOut, these carry a Parent after the
        /// Name, so the two formats cannot be read with each other's loader.
        /// </summary>
        List<RecordTypeOutDel> LoadRecordTypeOutDelDic(string filename)
        {
            List<RecordTypeOutDel> list = new List<RecordTypeOutDel>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        RecordTypeOutDel v = new RecordTypeOutDel();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        if (reader.ReadByte() == TRUE) v.Parent = (long?)reader.ReadInt64();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Writes RecordTypeOutDel records; each one adds a Parent block that RecordTypeOut records
        /// lack.
        /// </summary>
        void SaveRecordTypeOutDelDic(List<RecordTypeOutDel> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (RecordTypeOutDel e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }

                        if (e.Parent == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write((long)e.Parent);
                        }
                    }
               }
            }
        }

        /// <summary>
        /// Loads RecordTypeInStudType records, the last of the ID-plus-Name types registered in the
        /// constructor.
        /// </summary>
        List<RecordTypeInStudType> LoadRecordTypeInStudTypeDic(string filename)
        {
            List<RecordTypeInStudType> list = new List<RecordTypeInStudType>();
            using (Stream stream = new FileStream(filename, FileMode.Open))
            {
                long length = stream.Length;

                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    while (stream.Position != length)
                    {
                        RecordTypeInStudType v = new RecordTypeInStudType();
                        v.ID = reader.ReadInt64();

                        if (reader.ReadByte() == TRUE) v.Name = reader.ReadString();

                        list.Add(v);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Saves RecordTypeInStudType records in the same layout as the loader above.
        /// </summary>
        void SaveRecordTypeInStudTypeDic(List<RecordTypeInStudType> list, string filename)
        {
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                long length = stream.Length;

                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    foreach (RecordTypeInStudType e in list)
                    {
                        writer.Write(e.ID);

                        if (e.Name == null)
                            writer.Write(FALSE);
                        else
                        {
                            writer.Write(TRUE);
                            writer.Write(e.Name);
                        }
                    }
               }
            }
        }
		#endregion

		/// <summary>
		/// Signature each loader matches: takes a path and returns a new list of records. The class
		/// constraint fits the reference-type entities registered in the constructor.
		/// </summary>
		delegate List<T> DicLoadDelegate<T>(string filename) where T : class;		
		/// <summary>
		/// Signature each saver matches: takes the list and the path, and writes the file as a side
		/// effect.
		/// </summary>
		delegate void DicSaveDelegate<T>(List<T> list, string filename) where T : class;

		/// <summary>
		/// Maps each record Type to its DicLoadDelegate&lt;T&gt;, stored as object in a non-generic
		/// Hashtable, so callers recover the typed delegate with a cast. After the constructor,
		/// this table is only read.
		/// </summary>
		Hashtable hashLoad;
		/// <summary>
		/// Maps each record Type to its DicSaveDelegate&lt;T&gt;. Its keys are the same as those of
		/// hashLoad.
		/// </summary>
		Hashtable hashSave;		
		
		/// <summary>
		/// Looks up the loader registered for T and calls it directly. If T was never registered,
		/// the indexer returns null, the as cast keeps it null and Invoke throws
		/// NullReferenceException. Exceptions from the loader, such as a missing file, reach the
		/// caller unchanged.
		/// </summary>
		public List<T> Load<T>(string filename) where T : class
		{			
			return (hashLoad[typeof(T)] as DicLoadDelegate<T>).Invoke(filename) as List<T>;
		}
        
        /// <summary>
        /// Untyped counterpart for when the record type is known only at run time. For example,
        /// Load(typeof(Country), path) returns the List&lt;Country&gt; built by LoadCountryDic,
        /// seen as an IList. DynamicInvoke wraps any exception the loader throws in
        /// TargetInvocationException, unlike the generic overload, and an unregistered type throws
        /// NullReferenceException at the lookup.
        /// </summary>
        public System.Collections.IList Load(Type type, string filename)
        {
            return (hashLoad[type] as Delegate).DynamicInvoke(filename) as System.Collections.IList;
        }

		/// <summary>
		/// Looks up the saver registered for T and writes the list through it. An unregistered T
		/// fails with NullReferenceException, as in Load&lt;T&gt;, before any file is opened.
		/// </summary>
		public void Save<T>(List<T> list, string filename) where T : class
		{
			(hashSave[typeof(T)] as DicSaveDelegate<T>).Invoke(list, filename);
		}

        /// <summary>
        /// Run-time-typed save. The IList must actually be a List of the registered type, because
        /// DynamicInvoke checks it against the delegate's List&lt;T&gt; parameter and throws
        /// ArgumentException otherwise, before the saver opens the file. Exceptions from the saver
        /// itself arrive wrapped in TargetInvocationException.
        /// </summary>
        public void Save(Type type, System.Collections.IList list, string filename)
        {
            (hashSave[type] as Delegate).DynamicInvoke(list, filename);
        }

	}
}
