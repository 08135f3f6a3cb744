namespace MedStaff.Dictionaries { }
