/*
 * Wraps an Employee domain record for data binding and tracks whether it has been edited since it
 * was built or the flag was last reset. The Employee constructor puts each of the twelve lists
 * into a NotifyingObservableCollection and subscribes to its change events. It also subscribes to
 * the PropertyChanged of the General, Document, Extended and Organization parts, turning every
 * inner change into one PropertyChanged named after the outer property. A last handler on the
 * wrapper's own PropertyChanged sets __IsChanged on any notification except "__IsChanged" itself,
 * so an edit anywhere in the record raises the flag. Setters replace a part or list, hook
 * forwarding handlers onto a non-null replacement, and raise the property's name, which in turn
 * raises the flag.
 */
using MedStaff.ARM.Domain;
using System;
using System.ComponentModel;
using System.Windows;

namespace MedStaff.ARM.Model
{
	public class EmployeeModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Each list field holds the collection exposed by the property of the same name. The
		/// Employee constructor fills it from the model's list of that name, and the property
		/// setter replaces it without assigning anything back to _model.
		/// </summary>
		private ARMCore.NotifyingObservableCollection<Address> _collectionAddressList;
		private ARMCore.NotifyingObservableCollection<Award> _collectionAwardList;
		private ARMCore.NotifyingObservableCollection<CardRecord> _collectionCardRecordList;
		private ARMCore.NotifyingObservableCollection<CertificateEducation> _collectionCertificateEducationList;
		private ARMCore.NotifyingObservableCollection<DiplomaEducation> _collectionDiplomaEducationList;
		private ARMCore.NotifyingObservableCollection<PostGraduateEducation> _collectionPostGraduateEducationList;
		private ARMCore.NotifyingObservableCollection<Qualification> _collectionQualificationList;
		private ARMCore.NotifyingObservableCollection<Retrainment> _collectionRetrainmentList;
		private ARMCore.NotifyingObservableCollection<SkillImprovement> _collectionSkillImprovementList;
		private ARMCore.NotifyingObservableCollection<SkipPayment> _collectionSkipPaymentList;
		private ARMCore.NotifyingObservableCollection<TimeFact> _collectionTimeFactList;
		private ARMCore.NotifyingObservableCollection<Vocation> _collectionVocationList;
		/// <summary>
		/// Backing field for __IsChanged. It starts false and is written only through that
		/// property's setter, so every change to it is announced.
		/// </summary>
		private bool _isChanged;
		/// <summary>
		/// The wrapped record. Every scalar and part property reads and writes straight through it,
		/// so it must be non-null before any of them is used.
		/// </summary>
		private Employee _model;

		/// <summary>
		/// Leaves _model and every list field null and attaches no handlers, including the one that
		/// sets __IsChanged. An instance built this way never marks itself changed, and any
		/// property that reads _model throws NullReferenceException.
		/// </summary>
		public EmployeeModel()
		{
		}



		/// <summary>
		/// model and model.General must be non-null, because both are dereferenced here without a
		/// check. Document, Extended and Organization may be null; they are then left unwatched
		/// until assigned through their setters.
		/// </summary>
		public EmployeeModel(Employee model)
		{
            _model = model;
            
			// Any change inside the General part surfaces as a single "General" notification,
			// whatever inner property moved. A listener cannot tell from this event which field of
			// General changed.
			_model.General.PropertyChanged += (s, e) =>
			{
				OnPropertyChanged("General");
			};

			if (_model.Document != null)
			{
				_model.Document.PropertyChanged += (s, e) =>
				{
					OnPropertyChanged("Document");
				};
			}

			if (_model.Extended != null)
			{
				_model.Extended.PropertyChanged += (s, e) =>
				{
					OnPropertyChanged("Extended");
				};
			}
			
			// The same pattern repeats for every list. Both CollectionChanged and the ARMCore
			// collection's ItemChanged are forwarded under the list's property name, so either
			// event reaches listeners only as "AddressList".
			_collectionAddressList = new ARMCore.NotifyingObservableCollection<Address>(model.AddressList);
			_collectionAddressList.CollectionChanged += (s, e) =>
			{
				OnPropertyChanged("AddressList");
			};
			_collectionAddressList.ItemChanged += (s, e) =>
			{
				OnPropertyChanged("AddressList");
			};

			_collectionAwardList = new ARMCore.NotifyingObservableCollection<Award>(model.AwardList);
			_collectionAwardList.CollectionChanged += (s, e) =>
			{
				OnPropertyChanged("AwardList");
			};
			_collectionAwardList.ItemChanged += (s, e) =>
			{
				OnPropertyChanged("AwardList");
			};

			_collectionCardRecordList = new ARMCore.NotifyingObservableCollection<CardRecord>(model.CardRecordList);
			_collectionCardRecordList.CollectionChanged += (s, e) =>
			{
				OnPropertyChanged("CardRecordList");
			};
			_collectionCardRecordList.ItemChanged += (s, e) =>
			{
				OnPropertyChanged("CardRecordList");
			};

			_collectionCertificateEducationList = new ARMCore.NotifyingObservableCollection<CertificateEducation>(model.CertificateEducationList);
			_collectionCertificateEducationList.CollectionChanged += (s, e) =>
			{
				OnPropertyChanged("CertificateEducationList");
			};
			_collectionCertificateEducationList.ItemChanged += (s, e) =>
			{
				OnPropertyChanged("CertificateEducationList");
			};

			_collectionDiplomaEducationList = new ARMCore.NotifyingObservableCollection<DiplomaEducation>(model.DiplomaEducationList);
			_collectionDiplomaEducationList.CollectionChanged += (s, e) =>
			{
				OnPropertyChanged("DiplomaEducationList");
			};
			_collectionDiplomaEducationList.ItemChanged += (s, e) =>
			{
				OnPropertyChanged("DiplomaEducationList");
			};

			_collectionPostGraduateEducationList = new ARMCore.NotifyingObservableCollection<PostGraduateEducation>(model.PostGraduateEducationList);
			_collectionPostGraduateEducationList.CollectionChanged += (s, e) =>
			{
				OnPropertyChanged("PostGraduateEducationList");
			};
			_collectionPostGraduateEducationList.ItemChanged += (s, e) =>
			{
				OnPropertyChanged("PostGraduateEducationList");
			};

			_collectionQualificationList = new ARMCore.NotifyingObservableCollection<Qualification>(model.QualificationList);
			_collectionQualificationList.CollectionChanged += (s, e) =>
			{
				OnPropertyChanged("QualificationList");
			};
			_collectionQualificationList.ItemChanged += (s, e) =>
			{
				OnPropertyChanged("QualificationList");
			};

			_collectionRetrainmentList = new ARMCore.NotifyingObservableCollection<Retrainment>(model.RetrainmentList);
			_collectionRetrainmentList.CollectionChanged += (s, e) =>
			{
				OnPropertyChanged("RetrainmentList");
			};
			_collectionRetrainmentList.ItemChanged += (s, e) =>
			{
				OnPropertyChanged("RetrainmentList");
			};

			_collectionSkillImprovementList = new ARMCore.NotifyingObservableCollection<SkillImprovement>(model.SkillImprovementList);
			_collectionSkillImprovementList.CollectionChanged += (s, e) =>
			{
				OnPropertyChanged("SkillImprovementList");
			};
			_collectionSkillImprovementList.ItemChanged += (s, e) =>
			{
				OnPropertyChanged("SkillImprovementList");
			};

			_collectionSkipPaymentList = new ARMCore.NotifyingObservableCollection<SkipPayment>(model.SkipPaymentList);
			_collectionSkipPaymentList.CollectionChanged += (s, e) =>
			{
				OnPropertyChanged("SkipPaymentList");
			};
			_collectionSkipPaymentList.ItemChanged += (s, e) =>
			{
				OnPropertyChanged("SkipPaymentList");
			};

			_collectionTimeFactList = new ARMCore.NotifyingObservableCollection<TimeFact>(model.TimeFactList);
			_collectionTimeFactList.CollectionChanged += (s, e) =>
			{
				OnPropertyChanged("TimeFactList");
			};
			_collectionTimeFactList.ItemChanged += (s, e) =>
			{
				OnPropertyChanged("TimeFactList");
			};

			_collectionVocationList = new ARMCore.NotifyingObservableCollection<Vocation>(model.VocationList);
			_collectionVocationList.CollectionChanged += (s, e) =>
			{
				OnPropertyChanged("VocationList");
			};
			_collectionVocationList.ItemChanged += (s, e) =>
			{
				OnPropertyChanged("VocationList");
			};

			if (_model.Organization != null)
			{
				_model.Organization.PropertyChanged += (s, e) =>
				{
					OnPropertyChanged("Organization");
				};
			}

			// Attached last, and nothing above raises PropertyChanged, so a freshly built instance
			// starts with __IsChanged false. After this, every notification from any source but
			// __IsChanged itself marks the record as modified.
			this.PropertyChanged += (s, e) =>
			{
				// This handler is added inside the constructor, before any outside subscriber can
				// attach, and multicast delegates run in the order they were added. So when, say,
				// "VocationList" is raised, __IsChanged turns true and raises its own notification
				// before bindings receive "VocationList".
				if (e.PropertyName != "__IsChanged")
				{
					__IsChanged = true;
				}
			};

		}


		/// <summary>
		/// Raises only when the value actually changes; the handler above lets its own
		/// "__IsChanged" notification pass, so the flag may be set back to false.
		/// </summary>
		public bool __IsChanged
		{
			get
			{
				return _isChanged;
			}
			set
			{
				// Worked case: the flag is false and an Award edit raises "AwardList". The handler
				// sets true here, which raises "__IsChanged" once. A second edit finds it already
				// true and raises nothing more. Setting it back to false raises "__IsChanged",
				// which the handler ignores, so the reset holds until the next edit.
				if (_isChanged != value)
				{
					_isChanged = value;
					OnPropertyChanged("__IsChanged");
				}
			}
		}
		/// <summary>
		/// Returns the same Employee that was passed to the constructor. Assigning its scalar or
		/// list properties directly, instead of through this wrapper's setters, raises no
		/// notification here and leaves __IsChanged untouched.
		/// </summary>
		public Employee __Model
		{
			get
			{
				return _model;
			}
		}

		public ARMCore.NotifyingObservableCollection<Address> AddressList
		{
			get
			{
				return _collectionAddressList;
			}
			set
			{
				if (_collectionAddressList != null)
				{
					_collectionAddressList.CollectionChanged -= (s, e) =>
					{
						OnPropertyChanged("AddressList");
					};
					_collectionAddressList.ItemChanged -= (s, e) =>
					{
						OnPropertyChanged("AddressList");
					};
				}
				
				// The replacement is built from value and kept only in this field.
				// _model.AddressList is not assigned here.
				_collectionAddressList = new ARMCore.NotifyingObservableCollection<Address>(value);
				
				_collectionAddressList.CollectionChanged += (s, e) =>
				{
					OnPropertyChanged("AddressList");
				};
				_collectionAddressList.ItemChanged += (s, e) =>
				{
					OnPropertyChanged("AddressList");
				};

				// Raised after the new handlers are attached, so a listener that re-reads
				// AddressList gets the new collection. The wrapper's own handler also marks the
				// record changed.
				OnPropertyChanged("AddressList");
			}
		}
		
		/// <summary>
		/// Read-only pass-through to the model. This class never raises a notification named "Age",
		/// so a binding to it is not refreshed by anything in this file.
		/// </summary>
		public int Age
		{
			get
			{
				return _model.Age;
			}
		}


		/// <summary>
		/// Same replace, rehook and raise sequence as AddressList, under the name "AwardList". The
		/// model's AwardList is left unassigned.
		/// </summary>
		public ARMCore.NotifyingObservableCollection<Award> AwardList
		{
			get
			{
				return _collectionAwardList;
			}
			set
			{
				if (_collectionAwardList != null)
				{
					_collectionAwardList.CollectionChanged -= (s, e) =>
					{
						OnPropertyChanged("AwardList");
					};
					_collectionAwardList.ItemChanged -= (s, e) =>
					{
						OnPropertyChanged("AwardList");
					};
				}
				
				// Built from value and stored only here; the previous collection object is simply
				// dropped from this field.
				_collectionAwardList = new ARMCore.NotifyingObservableCollection<Award>(value);
				
				_collectionAwardList.CollectionChanged += (s, e) =>
				{
					OnPropertyChanged("AwardList");
				};
				_collectionAwardList.ItemChanged += (s, e) =>
				{
					OnPropertyChanged("AwardList");
				};

				OnPropertyChanged("AwardList");
			}
		}

		/// <summary>
		/// Follows the AddressList pattern for "CardRecordList". Assigning it always sets
		/// __IsChanged, even when the new contents equal the old.
		/// </summary>
		public ARMCore.NotifyingObservableCollection<CardRecord> CardRecordList
		{
			get
			{
				return _collectionCardRecordList;
			}
			set
			{
				if (_collectionCardRecordList != null)
				{
					_collectionCardRecordList.CollectionChanged -= (s, e) =>
					{
						OnPropertyChanged("CardRecordList");
					};
					_collectionCardRecordList.ItemChanged -= (s, e) =>
					{
						OnPropertyChanged("CardRecordList");
					};
				}
				
				_collectionCardRecordList = new ARMCore.NotifyingObservableCollection<CardRecord>(value);
				
				_collectionCardRecordList.CollectionChanged += (s, e) =>
				{
					OnPropertyChanged("CardRecordList");
				};
				_collectionCardRecordList.ItemChanged += (s, e) =>
				{
					OnPropertyChanged("CardRecordList");
				};

				OnPropertyChanged("CardRecordList");
			}
		}

		/// <summary>
		/// Follows the AddressList pattern for "CertificateEducationList"; the model's list of that
		/// name is not reassigned.
		/// </summary>
		public ARMCore.NotifyingObservableCollection<CertificateEducation> CertificateEducationList
		{
			get
			{
				return _collectionCertificateEducationList;
			}
			set
			{
				if (_collectionCertificateEducationList != null)
				{
					_collectionCertificateEducationList.CollectionChanged -= (s, e) =>
					{
						OnPropertyChanged("CertificateEducationList");
					};
					_collectionCertificateEducationList.ItemChanged -= (s, e) =>
					{
						OnPropertyChanged("CertificateEducationList");
					};
				}
				
				_collectionCertificateEducationList = new ARMCore.NotifyingObservableCollection<CertificateEducation>(value);
				
				_collectionCertificateEducationList.CollectionChanged += (s, e) =>
				{
					OnPropertyChanged("CertificateEducationList");
				};
				_collectionCertificateEducationList.ItemChanged += (s, e) =>
				{
					OnPropertyChanged("CertificateEducationList");
				};

				OnPropertyChanged("CertificateEducationList");
			}
		}

		/// <summary>
		/// Follows the AddressList pattern for "DiplomaEducationList".
		/// </summary>
		public ARMCore.NotifyingObservableCollection<DiplomaEducation> DiplomaEducationList
		{
			get
			{
				return _collectionDiplomaEducationList;
			}
			set
			{
				if (_collectionDiplomaEducationList != null)
				{
					_collectionDiplomaEducationList.CollectionChanged -= (s, e) =>
					{
						OnPropertyChanged("DiplomaEducationList");
					};
					_collectionDiplomaEducationList.ItemChanged -= (s, e) =>
					{
						OnPropertyChanged("DiplomaEducationList");
					};
				}
				
				_collectionDiplomaEducationList = new ARMCore.NotifyingObservableCollection<DiplomaEducation>(value);
				
				_collectionDiplomaEducationList.CollectionChanged += (s, e) =>
				{
					OnPropertyChanged("DiplomaEducationList");
				};
				_collectionDiplomaEducationList.ItemChanged += (s, e) =>
				{
					OnPropertyChanged("DiplomaEducationList");
				};

				OnPropertyChanged("DiplomaEducationList");
			}
		}
		
		/// <summary>
		/// Unlike the lists, this writes into _model itself, so __Model sees the new Document
		/// immediately.
		/// </summary>
		public DocumentData Document
		{
			get
			{
				return _model.Document;
			}
			set
			{
				if (_model.Document != null)
				{
					_model.Document.PropertyChanged -= (s, e) =>
					{
						OnPropertyChanged("Document");
					};
				}
				
				// Null is accepted. The model's Document becomes null, no handler is attached, and
				// "Document" is still raised, so clearing it counts as a change.
				_model.Document = value;
				
				if (value != null)
				{
					_model.Document.PropertyChanged += (s, e) =>
					{
						OnPropertyChanged("Document");
					};
				}
                
				// Raised unconditionally, even when the same object is assigned again, which sets
				// __IsChanged.
				OnPropertyChanged("Document");
			}
		}
		
		public Guid EmployeeID
		{
			get
			{
				return _model.EmployeeID;
			}
			set
			{
				_model.EmployeeID = value;
				// Raised on every assignment, even of an identical Guid, so any write to
				// EmployeeID sets __IsChanged.
				OnPropertyChanged("EmployeeID");
			}
		}

		/// <summary>
		/// Same flow as Document. A null Extended is stored in the model and still raises
		/// "Extended".
		/// </summary>
		public ExtendedData Extended
		{
			get
			{
				return _model.Extended;
			}
			set
			{
				if (_model.Extended != null)
				{
					_model.Extended.PropertyChanged -= (s, e) =>
					{
						OnPropertyChanged("Extended");
					};
				}
				
				_model.Extended = value;
				
				if (value != null)
				{
					_model.Extended.PropertyChanged += (s, e) =>
					{
						OnPropertyChanged("Extended");
					};
				}
                
				OnPropertyChanged("Extended");
			}
		}
		
		/// <summary>
		/// Like Age, a read-only pass-through that nothing in this class announces.
		/// </summary>
		public string FIO
		{
			get
			{
				return _model.FIO;
			}
		}

        /// <summary>
        /// Unlike the constructor, this setter tolerates null. The null is stored in the model, and
        /// "General" is raised without any handler attached.
        /// </summary>
        public GeneralData General
		{
			get
			{
				return _model.General;
			}
			set
			{
				if (_model.General != null)
				{
					_model.General.PropertyChanged -= (s, e) =>
					{
						OnPropertyChanged("General");
					};
				}
				
				_model.General = value;
				
				if (value != null)
				{
					_model.General.PropertyChanged += (s, e) =>
					{
						OnPropertyChanged("General");
					};
				}
                
				OnPropertyChanged("General");
			}
		}

		/// <summary>
		/// Writes straight into the model, like EmployeeID.
		/// </summary>
		public DateTime LastChange
		{
			get
			{
				return _model.LastChange;
			}
			set
			{
				_model.LastChange = value;
				// Raised even for an unchanged value, so writing LastChange sets __IsChanged. To
				// leave the flag false, assign LastChange first and clear __IsChanged afterwards.
				OnPropertyChanged("LastChange");
			}
		}

        /// <summary>
        /// Same flow as Document. The constructor also hooks a non-null Organization, so an
        /// instance built from an Employee already forwards its changes.
        /// </summary>
        public OrganizationInfo Organization
        {
            get
            {
                return _model.Organization;
            }
            set
            {
                if (_model.Organization != null)
                {
                    _model.Organization.PropertyChanged -= (s, e) =>
                    {
                        OnPropertyChanged("Organization");
                    };
                }

                _model.Organization = value;

                if (value != null)
                {
                    _model.Organization.PropertyChanged += (s, e) =>
                    {
                        OnPropertyChanged("Organization");
                    };
                }

                OnPropertyChanged("Organization");
            }
        }

		/// <summary>
		/// Follows the AddressList pattern for "PostGraduateEducationList".
		/// </summary>
		public ARMCore.NotifyingObservableCollection<PostGraduateEducation> PostGraduateEducationList
		{
			get
			{
				return _collectionPostGraduateEducationList;
			}
			set
			{
				if (_collectionPostGraduateEducationList != null)
				{
					_collectionPostGraduateEducationList.CollectionChanged -= (s, e) =>
					{
						OnPropertyChanged("PostGraduateEducationList");
					};
					_collectionPostGraduateEducationList.ItemChanged -= (s, e) =>
					{
						OnPropertyChanged("PostGraduateEducationList");
					};
				}
				
				_collectionPostGraduateEducationList = new ARMCore.NotifyingObservableCollection<PostGraduateEducation>(value);
				
				_collectionPostGraduateEducationList.CollectionChanged += (s, e) =>
				{
					OnPropertyChanged("PostGraduateEducationList");
				};
				_collectionPostGraduateEducationList.ItemChanged += (s, e) =>
				{
					OnPropertyChanged("PostGraduateEducationList");
				};

				OnPropertyChanged("PostGraduateEducationList");
			}
		}

		/// <summary>
		/// Follows the AddressList pattern for "QualificationList".
		/// </summary>
		public ARMCore.NotifyingObservableCollection<Qualification> QualificationList
		{
			get
			{
				return _collectionQualificationList;
			}
			set
			{
				if (_collectionQualificationList != null)
				{
					_collectionQualificationList.CollectionChanged -= (s, e) =>
					{
						OnPropertyChanged("QualificationList");
					};
					_collectionQualificationList.ItemChanged -= (s, e) =>
					{
						OnPropertyChanged("QualificationList");
					};
				}
				
				_collectionQualificationList = new ARMCore.NotifyingObservableCollection<Qualification>(value);
				
				_collectionQualificationList.CollectionChanged += (s, e) =>
				{
					OnPropertyChanged("QualificationList");
				};
				_collectionQualificationList.ItemChanged += (s, e) =>
				{
					OnPropertyChanged("QualificationList");
				};

				OnPropertyChanged("QualificationList");
			}
		}

		/// <summary>
		/// Follows the AddressList pattern for "RetrainmentList".
		/// </summary>
		public ARMCore.NotifyingObservableCollection<Retrainment> RetrainmentList
		{
			get
			{
				return _collectionRetrainmentList;
			}
			set
			{
				if (_collectionRetrainmentList != null)
				{
					_collectionRetrainmentList.CollectionChanged -= (s, e) =>
					{
						OnPropertyChanged("RetrainmentList");
					};
					_collectionRetrainmentList.ItemChanged -= (s, e) =>
					{
						OnPropertyChanged("RetrainmentList");
					};
				}
				
				_collectionRetrainmentList = new ARMCore.NotifyingObservableCollection<Retrainment>(value);
				
				_collectionRetrainmentList.CollectionChanged += (s, e) =>
				{
					OnPropertyChanged("RetrainmentList");
				};
				_collectionRetrainmentList.ItemChanged += (s, e) =>
				{
					OnPropertyChanged("RetrainmentList");
				};

				OnPropertyChanged("RetrainmentList");
			}
		}

		/// <summary>
		/// Follows the AddressList pattern for "SkillImprovementList".
		/// </summary>
		public ARMCore.NotifyingObservableCollection<SkillImprovement> SkillImprovementList
		{
			get
			{
				return _collectionSkillImprovementList;
			}
			set
			{
				if (_collectionSkillImprovementList != null)
				{
					_collectionSkillImprovementList.CollectionChanged -= (s, e) =>
					{
						OnPropertyChanged("SkillImprovementList");
					};
					_collectionSkillImprovementList.ItemChanged -= (s, e) =>
					{
						OnPropertyChanged("SkillImprovementList");
					};
				}
				
				_collectionSkillImprovementList = new ARMCore.NotifyingObservableCollection<SkillImprovement>(value);
				
				_collectionSkillImprovementList.CollectionChanged += (s, e) =>
				{
					OnPropertyChanged("SkillImprovementList");
				};
				_collectionSkillImprovementList.ItemChanged += (s, e) =>
				{
					OnPropertyChanged("SkillImprovementList");
				};

				OnPropertyChanged("SkillImprovementList");
			}
		}

		/// <summary>
		/// Follows the AddressList pattern for "SkipPaymentList".
		/// </summary>
		public ARMCore.NotifyingObservableCollection<SkipPayment> SkipPaymentList
		{
			get
			{
				return _collectionSkipPaymentList;
			}
			set
			{
				if (_collectionSkipPaymentList != null)
				{
					_collectionSkipPaymentList.CollectionChanged -= (s, e) =>
					{
						OnPropertyChanged("SkipPaymentList");
					};
					_collectionSkipPaymentList.ItemChanged -= (s, e) =>
					{
						OnPropertyChanged("SkipPaymentList");
					};
				}
				
				_collectionSkipPaymentList = new ARMCore.NotifyingObservableCollection<SkipPayment>(value);
				
				_collectionSkipPaymentList.CollectionChanged += (s, e) =>
				{
					OnPropertyChanged("SkipPaymentList");
				};
				_collectionSkipPaymentList.ItemChanged += (s, e) =>
				{
					OnPropertyChanged("SkipPaymentList");
				};

				OnPropertyChanged("SkipPaymentList");
			}
		}

		/// <summary>
		/// Follows the AddressList pattern for "TimeFactList".
		/// </summary>
		public ARMCore.NotifyingObservableCollection<TimeFact> TimeFactList
		{
			get
			{
				return _collectionTimeFactList;
			}
			set
			{
				if (_collectionTimeFactList != null)
				{
					_collectionTimeFactList.CollectionChanged -= (s, e) =>
					{
						OnPropertyChanged("TimeFactList");
					};
					_collectionTimeFactList.ItemChanged -= (s, e) =>
					{
						OnPropertyChanged("TimeFactList");
					};
				}
				
				_collectionTimeFactList = new ARMCore.NotifyingObservableCollection<TimeFact>(value);
				
				_collectionTimeFactList.CollectionChanged += (s, e) =>
				{
					OnPropertyChanged("TimeFactList");
				};
				_collectionTimeFactList.ItemChanged += (s, e) =>
				{
					OnPropertyChanged("TimeFactList");
				};

				OnPropertyChanged("TimeFactList");
			}
		}

		/// <summary>
		/// Follows the AddressList pattern for "VocationList", the last of the twelve lists.
		/// </summary>
		public ARMCore.NotifyingObservableCollection<Vocation> VocationList
		{
			get
			{
				return _collectionVocationList;
			}
			set
			{
				if (_collectionVocationList != null)
				{
					_collectionVocationList.CollectionChanged -= (s, e) =>
					{
						OnPropertyChanged("VocationList");
					};
					_collectionVocationList.ItemChanged -= (s, e) =>
					{
						OnPropertyChanged("VocationList");
					};
				}
				
				_collectionVocationList = new ARMCore.NotifyingObservableCollection<Vocation>(value);
				
				_collectionVocationList.CollectionChanged += (s, e) =>
				{
					OnPropertyChanged("VocationList");
				};
				_collectionVocationList.ItemChanged += (s, e) =>
				{
					OnPropertyChanged("VocationList");
				};

				OnPropertyChanged("VocationList");
			}
		}


		/// <summary>
		/// Carries both the outer property names forwarded from parts and lists and "__IsChanged".
		/// When the wrapper is built from an Employee, the constructor's own handler is its first
		/// subscriber.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Public, so outside code can raise any name. When the wrapper was built from an Employee,
		/// any name other than "__IsChanged" also sets the flag; for example,
		/// OnPropertyChanged("Age") marks the record changed.
		/// </summary>
		public void OnPropertyChanged(string propertyName)
		{
			// With no subscribers nothing happens. That is the state of an instance from the
			// parameterless constructor until someone attaches a handler.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

}
