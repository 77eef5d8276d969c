/*
 * Builds wizard data-source models from existing JSON and object data sources so that their
 * settings can be edited again. The JSON path copies the source and schema, and derives a schema
 * from the source when none is stored. The object path copies the parameters and result schema. It
 * then resolves the data member, the constructor and the type's assembly entry through the
 * solution types provider, showing a wait form around the assembly lookup. Errors from that lookup
 * go to the exception handler when one is given and are thrown otherwise. A handler reporting
 * AnyExceptions makes the method return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.DataAccess.Json;
using DevExpress.DataAccess.Native.ObjectBinding;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Localization;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.Localization;
using DevExpress.Entity.ProjectModel;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class DataSourceModelHelper {
		public static DataSourceModel GetJsonDataSourceModel(JsonDataSource dataSource) {
			// A stored schema wins over one derived from the source; with neither a schema nor a
			// source, JsonSchema stays null.
			return new DataSourceModel {
				JsonSource = dataSource.JsonSource != null ? dataSource.JsonSource.Clone() : null,
				JsonSchema = dataSource.Schema != null ? dataSource.Schema.Clone() : dataSource.JsonSource != null ? dataSource.JsonSource.GetSchemaRoot() : null
			};
		}
		public static IDataSourceModel GetObjectDataSourceModel(ObjectDataSource objectDataSource, ISolutionTypesProvider solutionTypesProvider, IWaitFormActivator waitFormActivator, IExceptionHandler exceptionHandler) {
			var model = new DataSourceModel {
				MemberParameters = objectDataSource.Parameters.Select(p => new Parameter(p)).ToArray(),
				CtorParameters = objectDataSource.Constructor == null ? null : objectDataSource.Constructor.Parameters.Select(p => new Parameter(p)).ToArray(),
				DataSchema = objectDataSource.Result
			};
			// The type is the DataSource itself when it holds a Type, otherwise the runtime type
			// of the instance; a null DataSource leaves type null, so only parameters and schema
			// are filled.
			Type type = objectDataSource.DataSource is Type ? objectDataSource.DataSource as Type : objectDataSource.DataSource != null ? objectDataSource.DataSource.GetType() : null;
			// An instance (not a Type) that is a collection is described by its item type as given
			// by GetItemType.
			if(type != null && !(objectDataSource.DataSource is Type) && typeof(System.Collections.IEnumerable).IsAssignableFrom(type))
				type = ObjectDataSourceFillHelper.GetItemType(type);
			if(type != null) {
				if(objectDataSource.DataMember != null) {
					try {
						// An unresolvable member leaves ObjectMember null instead of failing, so
						// the constructor lookup below still runs.
						model.ObjectMember = ObjectDataSourceFillHelper.FindMember(ObjectDataSourceFillHelper.CreateInstanceForSchema(objectDataSource.DataSource), objectDataSource.DataMember, ObjectDataSourceFillHelper.EvaluateParametersForSchema(objectDataSource.Parameters));
					}
					catch(DataMemberResolveException) {
						model.ObjectMember = null;
					}
				}
				// A constructor is only looked up when there is no member or the member is not
				// static, since a static member needs no instance.
				if(model.ObjectMember == null || !model.ObjectMember.IsStatic) {
					try {
						model.ObjectConstructor = objectDataSource.Constructor == null ? null : ObjectDataSourceFillHelper.FindConstructor(type, ObjectDataSourceFillHelper.EvaluateParametersForSchema(objectDataSource.Constructor.Parameters));
					}
					catch(ConstructorResolutionException) {
						model.ObjectConstructor = null;
					}
				}
				if(waitFormActivator != null) {
					waitFormActivator.ShowWaitForm(true, false, true);
					waitFormActivator.SetWaitFormDescription(DataAccessLocalizer.GetString(DataAccessStringId.WizardWaitFormDescriptionFindingCtor));
				}
				Exception exception = null;
				try {
					// The full assembly name is tried first and the simple name second, so a
					// provider keyed by simple name still matches.
					string assemblyName = type.Assembly.GetName().FullName;
					model.Assembly = solutionTypesProvider.GetAssembly(assemblyName) ?? solutionTypesProvider.GetAssembly(type.Assembly.GetName().Name);
					if(model.Assembly != null) {
						model.ObjectType = model.Assembly.GetTypeInfo(type.FullName);
					}
				}
				catch(Exception e) {
					// The exception is held rather than thrown here so that the finally block
					// closes the wait form first.
					exception = new CannotGetTypesException(e);
				}
				finally {
					if(waitFormActivator != null) {
						waitFormActivator.CloseWaitForm();
					}
				}
				if(exception != null) {
					if(exceptionHandler == null) {
						throw exception;
					}
					exceptionHandler.HandleException(exception);
				}
			}
			if(exceptionHandler == null || !exceptionHandler.AnyExceptions) {
				return model;
			}
			return null;
		}
	}
}
