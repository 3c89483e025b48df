using System;
using System.Collections.Generic;

namespace calvolor.services {

	/// <summary>
	/// Gives one instance of each service, made on its first request.
	/// </summary>
	public class ServiceManager {

		private static ServiceManager _instance;
		private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

		public static ServiceManager GetInstance() {
			if (_instance == null) {
				_instance = new ServiceManager();
			}
			return _instance;
		}

		public T GetService<T>() where T : new() {
			object service;
			if (!_services.TryGetValue(typeof(T), out service)) {
				service = new T();
				_services.Add(typeof(T), service);
			}
			return (T) service;
		}
	}
}
