using System;
using System.Runtime;

namespace STEP.Types
{
	/// <summary>
	///  Index type enumerated from list in part21.xml.
	///  </summary>
	public enum ahead_or_behind___ENUM
	{
		ahead = 0,
		behind = 1,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum application_context_element___SUPERTYPE
	{
		product_context = 0,
		product_definition_context = 1,
		product_concept_context = 2,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum approved_item___SELECT
	{
		product_definition_formation = 0,
		product_definition = 1,
		configuration_effectivity = 2,
		configuration_item = 3,
		security_classification = 4,
		change_request = 5,
		change = 6,
		start_request = 7,
		start_work = 8,
		certification = 9,
		contract = 10,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum assembly_component_usage___SUPERTYPE
	{
		next_assembly_usage_occurrence = 0,
		specified_higher_usage_occurrence = 1,
		promissory_usage_occurrence = 2,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum axis2_placement___SELECT
	{
		axis2_placement_2d = 0,
		axis2_placement_3d = 1,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum b_spline_curve___SUPERTYPE
	{
		uniform_curve = 0,
		b_spline_curve_with_knots = 1,
		quasi_uniform_curve = 2,
		bezier_curve = 3,
		rational_b_spline_curve = 4,
	}

	/// <summary>
	///  Index type enumerated from list in part21.xml.
	///  </summary>
	public enum b_spline_curve_form___ENUM
	{
		polyline_form = 0,
		circular_arc = 1,
		elliptic_arc = 2,
		parabolic_arc = 3,
		hyperbolic_arc = 4,
		unspecified = 5,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum b_spline_surface___SUPERTYPE
	{
		b_spline_surface_with_knots = 0,
		uniform_surface = 1,
		quasi_uniform_surface = 2,
		bezier_surface = 3,
		rational_b_spline_surface = 4,
	}

	/// <summary>
	///  Index type enumerated from list in part21.xml.
	///  </summary>
	public enum b_spline_surface_form___ENUM
	{
		plane_surf = 0,
		cylindrical_surf = 1,
		conical_surf = 2,
		spherical_surf = 3,
		toroidal_surf = 4,
		surf_of_revolution = 5,
		ruled_surf = 6,
		generalised_cone = 7,
		quadric_surf = 8,
		surf_of_linear_extrusion = 9,
		unspecified = 10,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum bounded_curve___SUPERTYPE
	{
		polyline = 0,
		b_spline_curve = 1,
		trimmed_curve = 2,
		bounded_pcurve = 3,
		bounded_surface_curve = 4,
		composite_curve = 5,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum bounded_surface___SUPERTYPE
	{
		b_spline_surface = 0,
		rectangular_trimmed_surface = 1,
		curve_bounded_surface = 2,
		rectangular_composite_surface = 3,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum cartesian_transformation_operator_3d___SUPERTYPE
	{
		cartesian_transformation_operator_3d = 0,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum certified_item___SELECT
	{
		supplied_part_relationship = 0,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum change_request_item___SELECT
	{
		product_definition_formation = 0,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum characterized_definition___SELECT
	{
		characterized_product_definition = 0,
		shape_definition = 1,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum classified_item___SELECT
	{
		product_definition_formation = 0,
		assembly_component_usage = 1,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum composite_curve_on_surface___SUPERTYPE
	{
		boundary_curve = 0,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum conic___SUPERTYPE
	{
		circle = 0,
		ellipse = 1,
		hyperbola = 2,
		parabola = 3,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum connected_face_set___SUPERTYPE
	{
		closed_shell = 0,
		open_shell = 1,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum contracted_item___SELECT
	{
		product_definition_formation = 0,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum curve___SUPERTYPE
	{
		line = 0,
		conic = 1,
		pcurve = 2,
		surface_curve = 3,
		offset_curve_3d = 4,
		curve_replica = 5,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum date___SUPERTYPE
	{
		calendar_date = 0,
		ordinal_date = 1,
		week_of_year_and_day_date = 2,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum date_time_item___SELECT
	{
		product_definition = 0,
		change_request = 1,
		start_request = 2,
		change = 3,
		start_work = 4,
		approval_person_organization = 5,
		contract = 6,
		security_classification = 7,
		certification = 8,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum date_time_select___SELECT
	{
		date = 0,
		date_time = 1,
		date_and_time = 2,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum edge___SUPERTYPE
	{
		edge_curve = 0,
		oriented_edge = 1,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum effectivity___SUPERTYPE
	{
		serial_numbered_effectivity = 0,
		dated_effectivity = 1,
		lot_effectivity = 2,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum elementary_surface___SUPERTYPE
	{
		plane = 0,
		cylindrical_surface = 1,
		conical_surface = 2,
		spherical_surface = 3,
		toroidal_surface = 4,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum face___SUPERTYPE
	{
		face_surface = 0,
		oriented_face = 1,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum geometric_representation_item___SUPERTYPE
	{
		point = 0,
		direction = 1,
		vector = 2,
		placement = 3,
		cartesian_transformation_operator = 4,
		curve = 5,
		surface = 6,
		edge_curve = 7,
		face_surface = 8,
		poly_loop = 9,
		vertex_point = 10,
		solid_model = 11,
		shell_based_surface_model = 12,
		shell_based_wireframe_model = 13,
		edge_based_wireframe_model = 14,
		geometric_set = 15,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum geometric_set___SUPERTYPE
	{
		geometric_curve_set = 0,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum geometric_set_select___SELECT
	{
		point = 0,
		curve = 1,
		surface = 2,
	}

	/// <summary>
	///  Index type enumerated from list in part21.xml.
	///  </summary>
	public enum knot_type___ENUM
	{
		uniform_knots = 0,
		unspecified = 1,
		quasi_uniform_knots = 2,
		piecewise_bezier_knots = 3,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum loop___SUPERTYPE
	{
		vertex_loop = 0,
		edge_loop = 1,
		poly_loop = 2,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum measure_value___SELECT
	{
		length_measure = 0,
		mass_measure = 1,
		plane_angle_measure = 2,
		solid_angle_measure = 3,
		area_measure = 4,
		volume_measure = 5,
		parameter_value = 6,
		context_dependent_measure = 7,
		descriptive_measure = 8,
		positive_length_measure = 9,
		positive_plane_angle_measure = 10,
		count_measure = 11,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum measure_with_unit___SUPERTYPE
	{
		length_measure_with_unit = 0,
		mass_measure_with_unit = 1,
		plane_angle_measure_with_unit = 2,
		solid_angle_measure_with_unit = 3,
		area_measure_with_unit = 4,
		volume_measure_with_unit = 5,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum named_unit___SUPERTYPE
	{
		si_unit = 0,
		conversion_based_unit = 1,
		context_dependent_unit = 2,
		length_unit = 3,
		mass_unit = 4,
		plane_angle_unit = 5,
		solid_angle_unit = 6,
		area_unit = 7,
		volume_unit = 8,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum path___SUPERTYPE
	{
		edge_loop = 0,
		oriented_path = 1,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum pcurve_or_surface___SELECT
	{
		pcurve = 0,
		surface = 1,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum person_organization_item___SELECT
	{
		change = 0,
		start_work = 1,
		change_request = 2,
		start_request = 3,
		configuration_item = 4,
		product = 5,
		product_definition_formation = 6,
		product_definition = 7,
		contract = 8,
		security_classification = 9,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum person_organization_select___SELECT
	{
		person = 0,
		organization = 1,
		person_and_organization = 2,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum placement___SUPERTYPE
	{
		axis1_placement = 0,
		axis2_placement_2d = 1,
		axis2_placement_3d = 2,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum point___SUPERTYPE
	{
		cartesian_point = 0,
		point_on_curve = 1,
		point_on_surface = 2,
		point_replica = 3,
		degenerate_pcurve = 4,
	}

	/// <summary>
	///  Index type enumerated from list in part21.xml.
	///  </summary>
	public enum preferred_surface_curve_representation___ENUM
	{
		curve_3d = 0,
		pcurve_s1 = 1,
		pcurve_s2 = 2,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum product_definition_usage___SUPERTYPE
	{
		assembly_component_usage = 0,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum shell___SELECT
	{
		vertex_shell = 0,
		wire_shell = 1,
		open_shell = 2,
		closed_shell = 3,
	}

	/// <summary>
	///  Index type enumerated from list in part21.xml.
	///  </summary>
	public enum si_prefix___ENUM
	{
		exa = 0,
		peta = 1,
		tera = 2,
		giga = 3,
		mega = 4,
		kilo = 5,
		hecto = 6,
		deca = 7,
		deci = 8,
		centi = 9,
		milli = 10,
		micro = 11,
		nano = 12,
		pico = 13,
		femto = 14,
		atto = 15,
	}

	/// <summary>
	///  Index type enumerated from list in part21.xml.
	///  </summary>
	public enum si_unit_name___ENUM
	{
		metre = 0,
		gram = 1,
		second = 2,
		ampere = 3,
		kelvin = 4,
		mole = 5,
		candela = 6,
		radian = 7,
		steradian = 8,
		hertz = 9,
		newton = 10,
		pascal = 11,
		joule = 12,
		watt = 13,
		coulomb = 14,
		volt = 15,
		farad = 16,
		ohm = 17,
		siemens = 18,
		weber = 19,
		tesla = 20,
		henry = 21,
		degree_celsius = 22,
		lumen = 23,
		lux = 24,
		becquerel = 25,
		gray = 26,
		sievert = 27,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum solid_model___SUPERTYPE
	{
		manifold_solid_brep = 0,
	}

	/// <summary>
	///  Index type enumerated from list in part21.xml.
	///  </summary>
	public enum source___ENUM
	{
		made = 0,
		bought = 1,
		not_known = 2,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum specified_item___SELECT
	{
		product_definition = 0,
		shape_aspect = 1,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum start_request_item___SELECT
	{
		product_definition_formation = 0,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum surface___SUPERTYPE
	{
		elementary_surface = 0,
		swept_surface = 1,
		bounded_surface = 2,
		offset_surface = 3,
		surface_replica = 4,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum surface_curve___SUPERTYPE
	{
		intersection_curve = 0,
		seam_curve = 1,
		bounded_surface_curve = 2,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum swept_surface___SUPERTYPE
	{
		surface_of_linear_extrusion = 0,
		surface_of_revolution = 1,
	}

	/// <summary>
	///  Supertype enumerated from list in part21.xml.
	///  </summary>
	public enum topological_representation_item___SUPERTYPE
	{
		vertex = 0,
		edge = 1,
		face_bound = 2,
		face = 3,
		vertex_shell = 4,
		wire_shell = 5,
		connected_edge_set = 6,
		connected_face_set = 7,
		loop = 8,
		path = 9,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum transformation___SELECT
	{
		item_defined_transformation = 0,
		functionally_defined_transformation = 1,
	}

	/// <summary>
	///  Index type enumerated from list in part21.xml.
	///  </summary>
	public enum transition_code___ENUM
	{
		discontinuous = 0,
		continuous = 1,
		cont_same_gradient = 2,
		cont_same_gradient_same_curvature = 3,
	}

	/// <summary>
	///  Index type enumerated from list in part21.xml.
	///  </summary>
	public enum trimming_preference___ENUM
	{
		cartesian = 0,
		parameter = 1,
		unspecified = 2,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum trimming_select___SELECT
	{
		cartesian_point = 0,
		parameter_value = 1,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum unit___SELECT
	{
		named_unit = 0,
	}

	/// <summary>
	///  Select enumerated from list in part21.xml.
	///  </summary>
	public enum work_item___SELECT
	{
		product_definition_formation = 0,
	}
}
